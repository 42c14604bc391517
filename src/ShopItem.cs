using UnityEngine;

public class ShopItem : MonoBehaviour {
	public int goodID;
	/// <summary>
	/// goodID is not used by any shown code.
	/// </summary>
	public void  Buy (){

	}
}
