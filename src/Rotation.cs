/*
 * Tilts the object 35.264 degrees about z once, then spins it about y at 360 degrees per second.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
	private void Awake () {
		transform.Rotate(0,0,35.264f);
	}
	
	
	private void  Update (){
		transform.Rotate(0,360*Time.deltaTime,0);
	}
	

}
