/*
 * Opens the sale popup on click, first logging a tutorial step when the current play window is
 * marked as first.
 */
using UnityEngine;

public class SaleGiftClick : MonoBehaviour
{
	void OnClick(){
		if(UIManager.Instance.currentWin.winName == WindowName.PlayWin){
			PlayWin playWin=(PlayWin)UIManager.Instance.currentWin;
			
 			if(playWin.isFirst ){
				FlurryManager.TutorialPass(1003); //tutorial point sale
			}
		}
		
		UIManager.Instance.ShowPopup1(WindowName.SaleWin);

	}
}
