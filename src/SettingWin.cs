/*
 * Settings window that cycles through control scheme pictures, toggles sound effects and music,
 * and on Back stores the picked scheme and returns to the play or pause window.
 */
using UnityEngine;

public class SettingWin: WindowBase {
	
	public UITexture[] textures;
	
	public IconShow sfxIS;
	
	public IconShow musicIS;
	
	private int currentIdx;
	
	public void  Left () {
		// Wraps backwards: with three textures, 0 goes to 2.
		currentIdx =(currentIdx+textures.Length-1)%textures.Length;
		ShowTexture();
	}
	
	public void  Right (){
		currentIdx =(currentIdx+1)%textures.Length;
		ShowTexture();
	}
	
	public  void ShowTexture(){
		for(int i=0;i< textures.Length;i++){
			textures[i].gameObject.active =false;
		}
		textures[currentIdx].gameObject.active =true;
	}
	
	public void SetTexture(){
		// The control scheme value doubles as the texture index, so textures follow the
		// ControlType order.
		currentIdx = (int)PlayerData.controlType;
		ShowTexture();
	}

	public override void Hide (){
		UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively(false);
		hideFeatureView ();
	}
	
	public override void Show (){
		UIManager.Instance.ShowWindow(WindowName.Head);
		gameObject.SetActiveRecursively(true);
		SetTexture();
		sfxIS.SetIcon(PlayerData.IsSFXOn);
		musicIS.SetIcon(PlayerData.IsMusicOn);
		showFeatureView ();
	}

	public void showFeatureView(){
	}
	
	public void hideFeatureView(){
	}

	public override void OnEscape ()
	{
		Back ();

	}
	
	/// <summary>
	/// The scheme is saved only when it changed; the UI scene returns to PlayWin, a game scene to
	/// Pause.
	/// </summary>
	public void Back () {
		
		if(currentIdx !=(int)PlayerData.controlType){
			PlayerData.controlType=( ControlType)currentIdx ;
		}
		
		if(SceneManager.isUIScene){
			UIManager.Instance.JumpToNextWin(WindowName.PlayWin);
		}else{
			UIManager.Instance.JumpToNextWin(WindowName.Pause);
		}
	}
	
	/// <summary>
	/// Flips the stored flag, applies it to audio and updates the icon.
	/// </summary>
	public void sfx () {
		bool b= !PlayerData.IsSFXOn;
		PlayerData.IsSFXOn = b;
		AudioManager.Instance.SetSfx(b);
		sfxIS.SetIcon(b);
	}
	
	public void music () {
		bool b= !PlayerData.IsMusicOn;
		PlayerData.IsMusicOn = b;
		AudioManager.Instance.SetMusic(b);
		musicIS.SetIcon(b);
	}
	
}
