using UnityEngine;

public class PauseWin : WindowBase 
{
	//Here are implementation of the Window class

	//implementation of the abstract methods
	public override void Hide()
	{
		// The head bar is shown and hidden together with the pause window.
		UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively(false);
		hideFeatureView();
	}
	
	public override void Show()
	{
		UIManager.Instance.ShowWindow(WindowName.Head);
		gameObject.SetActiveRecursively(true);
		showFeatureView();
	}
	
	public override void OnEscape()
	{
		Resume();
	}


	//Here are what bound to the buttons in unity
	public void Resume()
	{
		// Resuming the game comes before returning to the in-game UI.
		MyDebug.Log("[Event] resume");
		GameManager.Instance.Resume();
        UIManager.Instance.JumpToNextWin(WindowName.GameUI);
	}
	
	public void Restart()
	{
		MyDebug.Log("[Event] restart");
        // The window hides before the restart or exit, so it is not left showing over the next
        // scene.
        Hide();
		GameManager.Instance.Restart();
		FlurryManager.GamePauseRetry(GlobalData.SelectedLevel);
	}
	
	public void Exit()
	{
		MyDebug.Log("[Event] exit");
        Hide();
		GameManager.Instance.Exit();
	}

	public void Setting() 
	{
		UIManager.Instance.JumpToNextWin(WindowName.Setting);
	}
	
	public void showFeatureView() 
	{
		
	}
	public void hideFeatureView() 
	{
        
	}
}
