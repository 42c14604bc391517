/*
 * Carries a goods id in goodID for one shop entry.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
	public int goodID;
	public void  Buy (){

	}
}
