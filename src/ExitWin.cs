using UnityEngine;

/// <summary>
/// The exit popup of the start screen.
/// </summary>
public class ExitWin : WindowBase
{
	public override void Show()
	{
		gameObject.SetActiveRecursively(true);
	}

	public override void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public override void OnEscape()
	{
		Close();
	}

	public void Close()
	{
		UIManager.Instance.ClosePopup1();
	}
}
