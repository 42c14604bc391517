/*
 * Character screen that browses characters through UI3dScene and shows for the current one either
 * a buy panel (coin price, gift count owned against needed) or a select button. Both purchase
 * paths unlock the character and redraw the panel; select only works on unlocked characters.
 */
using UnityEngine;

public class SelectCharacterWin: WindowBase {
	
	public UILabel charPriceCoin;
	public UISprite charProp;
	public UILabel charPropNum;
	public UILabel selectLabel;
	public GameObject buyObj;
	public GameObject selectObj;
	public UILabel characterName;
	public UISprite characterProp;
	public UILabel propName;
	public UILabel propDescription;
	
	private CharacterName charName;

	/// <summary>
	/// Indexed directly by the PropType value, so slot 0 is empty and a value of 3 gives "ufo".
	/// </summary>
	private string[] propIconName = new string[]{"","speedUp","vSpeedUp","ufo","light","seekMissile","sheild","missile","charm","invisible",
		"boom","ink"};
	
	public override void Hide (){
		UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively(false);
	}
	
	public override void Show (){
		UIManager.Instance.ShowWindow(WindowName.Head);
		gameObject.SetActiveRecursively(true);
		// Browsing starts from the character currently in use.
		charName=PlayerData.character;
		ShowCharInfo();
	}
	
	/// <summary>
	/// Redraws the whole panel for charName; called after every browse and purchase.
	/// </summary>
	private void ShowCharInfo(){
		characterName.text = charName.ToString().ToUpper();
		if(PlayerData.HasBuyCharacter(charName)){
			buyObj.SetActiveRecursively(false);
			selectObj.SetActiveRecursively(true);
			if(charName == PlayerData.character){
				SetSelected();
			}else{
				SetUnSelect();
			}
			
		}else{
			selectObj.SetActiveRecursively(false);
			buyObj.SetActiveRecursively(true);
			charPriceCoin.text = GameData.Instance.GetCharacterCoin(charName).ToString();
			charProp.spriteName = GameData.Instance.GetCharacterGiftName(charName);
			int hasNum = PlayerData.GetCharacterGift(charName);
			// Shown as owned/needed, e.g. "2/5".
			int needNum = GameData.Instance.GetCharacterGiftNum(charName);
			charPropNum.text = hasNum+"/"+needNum;
		}
		
		PropType propType=GameData.Instance.GetCharacterProp(charName);
		characterProp.spriteName = propIconName[(int)propType];
		// propData is indexed by type minus one, so a type of 3 reads propData[2].
		propName.text = GameData.Instance.propData[(int)propType-1].name.ToLower();
		propDescription.text = GameData.Instance.propData[(int)propType-1].introduce.ToLower();
	}
	
	public override void OnEscape ()
	{
		UIManager.Instance.JumpToNextWin(WindowName.MainWin);

	}
	
	public void  Back (){
		UIManager.Instance.JumpToNextWin(WindowName.MainWin);
	}
	
	/// <summary>
	/// UI3dScene decides which character comes next and returns it, and the panel follows.
	/// </summary>
	public void  Left (){
		charName = UI3dScene.Instance.ShowLeftChar();
		ShowCharInfo();
	}
	
	public void  Right (){
		charName = UI3dScene.Instance.ShowRightChar();
		ShowCharInfo();
	}
	
	/// <summary>
	/// The balance is checked before UseCoin is called; the purchase is reported with the character
	/// index plus one. Short of coins, a toast says coins are insufficient.
	/// </summary>
	public void  BuyUseCoin (){
		int needCoin = GameData.Instance.GetCharacterCoin(charName);
		if(PlayerData.Coin>=needCoin){
			if(PlayerData.UseCoin(needCoin)){
				PlayerData.BuyCharacter(charName);
				ShowCharInfo();
			}
			FlurryManager.GetCharacter((int)charName+1,"Coin");
		}else{
			YAdsController.ShowToast("金币数量不足");
		}
	}
	
	/// <summary>
	/// Spends the needed gift count, unlocks the character and redraws; with too few gifts a
	/// lack-gift popup opens.
	/// </summary>
	public void  BuyUseProp (){
		int needGiftNum = GameData.Instance.GetCharacterGiftNum(charName);
		int hasGiftNum = PlayerData.GetCharacterGift(charName);
		if(needGiftNum > hasGiftNum){
			PopupWin.contentType = PopWinContent.LackGift;
			UIManager.Instance.ShowPopup1(WindowName.PopupWin);
		}else{
			PlayerData.UseCharacterGift(charName,needGiftNum);
			PlayerData.BuyCharacter(charName);
			ShowCharInfo();
			FlurryManager.GetCharacter((int)charName+1,"Gift");
		}
	}
	
	public void  select (){
		if(PlayerData.HasBuyCharacter(charName)){
			PlayerData.character = charName;
			SetSelected();
		}
	}
	
	/// <summary>
	/// The label reads "selected" and takes the button's disabled color, since the active character
	/// can't be selected again.
	/// </summary>
	private void SetSelected (){
		selectLabel.text ="已选择";
		UIButton btn=selectObj.GetComponent<UIButton>();
		btn.isEnabled=false;
		selectLabel.color =btn.disabledColor;
	}
	
	private void SetUnSelect(){
		selectLabel.text ="选择";
		UIButton btn=selectObj.GetComponent<UIButton>();
		btn.isEnabled=true;
		selectLabel.color =Color.white;
	}
}
