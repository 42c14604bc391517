using UnityEngine;

/// <summary>
/// The training window: full-screen, with the header, and Back to the main menu.
/// </summary>
public class TrainingWin : WindowBase
{
	public override void Show()
	{
		UIManager.Instance.ShowWindow(WindowName.Head);
		gameObject.SetActiveRecursively(true);
	}

	public override void Hide()
	{
		UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively(false);
	}

	public override void OnEscape()
	{
		Back();
	}

	public void Back()
	{
		UIManager.Instance.JumpToNextWin(WindowName.MainWin);
	}
}
