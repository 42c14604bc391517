/*
 * Hides the sale time label and its background each time the object is enabled and shows them
 * again 0.7 seconds later through Invoke.
 */
using UnityEngine;

public class ShowDelay : MonoBehaviour
{
	public UILabel leftSaleTime;
	public UISprite bg;

	private void  OnEnable () {
		Invoke("Show",0.7f);
		leftSaleTime.enabled=false;
		bg.enabled=false;
	}
	
	private void  Show () {
		leftSaleTime.enabled=true;
		bg.enabled=true;
	}
	
	private void  Hide () {
		gameObject.SetActiveRecursively(false);
	}

}
