/*
 * Popup offering the sale bundle, with the same 48-hour countdown read from EnterTick. Expiry
 * marks the sale bought and deactivates the window; Buy trades 78 gems for a fixed set of start
 * props and a character.
 */
using UnityEngine;
using System;

public class SaleWin :WindowBase{
	
	public UILabel leftSaleTime;
	
	private DateTime endTick;
	private TimeSpan timeSpan;
	
    public void Start (){
		// The end time is computed once, so Update compares every frame against the same deadline.
		endTick = DateTime.Parse(PlayerPrefs.GetString("EnterTick")).AddHours( 48);
	}
	
	// Update is called once per frame
	void Update () {
		if(endTick > DateTime.Now){
			timeSpan = endTick - DateTime.Now;
		    leftSaleTime.text = string.Format("{0:00}:{1:00}:{2:00}",(int)timeSpan.TotalHours, timeSpan.Minutes,timeSpan.Seconds);
		}else{
			leftSaleTime.text = "00:00:00";
			PlayerData.HasBuySale=true;
			gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Also unloads the 3D sale display that Show loads.
	/// </summary>
	public override void Hide() {
		gameObject.SetActiveRecursively(false);		
		UI3dScene.HideSaleShow();
	}
	
	public override void Show (){
		// A sale already bought or over stays hidden.
		if(PlayerData.HasBuySale){
			Hide();
			return;
		}
		gameObject.SetActiveRecursively(true);		
		UI3dScene.LoadSaleShow();
	}

	public override void OnEscape ()
	{
		UIManager.Instance.ClosePopup1();
	}

	public void  Close (){
		UIManager.Instance.ClosePopup1();
	}
	
	/// <summary>
	/// Grants two shields, two seeker missiles, one invincible speed-up, one ink and the Lunel
	/// character, then opens the result popup; without 78 gems a lack-gem popup opens instead.
	/// </summary>
	public void  Buy (){
		if(PlayerData.Gem>= 78){
			PlayerData.Gem -=78;
			PlayerData.AddStartProp(PropType.Shield,2);
			PlayerData.AddStartProp(PropType.SeekerMissile,2);
			PlayerData.AddStartProp(PropType.InvincibleSpeedUp,1);
		    PlayerData.AddStartProp(PropType.ink,1);
            PlayerData.BuyCharacter(CharacterName.Lunel);
			PlayerPrefs.Save();
			UIManager.Instance.ShowPopup1(WindowName.GetSaleObj);
			PlayerData.HasBuySale=true;
			FlurryManager.BuyThings("Sale");
		}else{
			PopupWin.contentType = PopWinContent.LackGem;
			UIManager.Instance.ShowPopup2(WindowName.PopupWin);
		}
	}


}
