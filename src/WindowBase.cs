using UnityEngine;

/// <summary>
/// A window that UIManager loads from "UI/&lt;winName&gt;" and shows, hides and jumps between.
/// </summary>
public abstract class WindowBase : MonoBehaviour
{
	public WindowName winName;

	public abstract void Show();

	public abstract void Hide();

	public abstract void OnEscape();
}
