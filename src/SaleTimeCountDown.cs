/*
 * Shows the time left in the 48-hour sale as hours:minutes:seconds and, when it runs out, marks
 * the sale bought and hides the label.
 */
using UnityEngine;
using System;

public class SaleTimeCountDown : MonoBehaviour
{
	public UILabel leftSaleTime;
	private DateTime endTick;
	private TimeSpan timeSpan;
	
    public void Start (){
	    if(PlayerData.HasBuySale){
			Hide();
			return;
		}
		endTick = DateTime.Parse(PlayerPrefs.GetString("EnterTick")).AddHours( 48);
	}
	
	// Update is called once per frame
	void Update () {
		if(endTick > DateTime.Now){
				timeSpan = endTick - DateTime.Now;
			    // TotalHours keeps hours above 24, so 30 h 5 min 9 s reads "30:05:09".
			    leftSaleTime.text = string.Format("{0:00}:{1:00}:{2:00}",(int)timeSpan.TotalHours, timeSpan.Minutes,timeSpan.Seconds);
			}else{
			leftSaleTime.text = "00:00:00";
			PlayerData.HasBuySale=true;
			Hide();
		}
	}
	
	private void Hide(){
		gameObject.SetActiveRecursively(false);
	}
}
