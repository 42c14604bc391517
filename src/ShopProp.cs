/*
 * Shop entry for one start prop: shows its icon and owned count on enable and buys one for num
 * gems on click.
 */
using UnityEngine;

public class ShopProp : MonoBehaviour {
	
	string[] propIconName = new string[]{"","speedUp","vSpeedUp","ufo","light","seekMissile","sheild","missile","charm","invisible",
                                "boom","ink"};
    public UISprite startPropIcon;
    public UILabel ownNum;
    public PropType propType;

    public int num=30;

    public void OnEnable () {
        Show();
    }
	
    private void Show () {

	   // Indexed by the PropType value; slot 0 is empty.
	   startPropIcon.spriteName =propIconName[(int)propType];
       ownNum.text = "own:"+PlayerData.GetStartProp(propType);
	}
	
    /// <summary>
    /// Outside the UI scene, a purchase also closes the parent shop through its Back.
    /// </summary>
    public void Onclick () {
	    if(PlayerData.Gem>= num){
			PlayerData.UseGem(num);
			PlayerData.AddStartProp(propType,1);
			Show ();
			if(!SceneManager.isUIScene){
				transform.GetComponentInParent<Shop>().Back();
			}
			FlurryManager.BuyThings(startPropIcon.spriteName);

		}else{
			PopupWin.contentType = PopWinContent.LackGem;
			UIManager.Instance.ShowPopup2(WindowName.PopupWin);
		}
	}
}
