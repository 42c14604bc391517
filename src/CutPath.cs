/*
 * A trigger that moves a user-controlled car's path index forward to target.
 */
using UnityEngine;

public class CutPath : MonoBehaviour {
	public int target = 10;
	
	public int curentIdxMin = 1;
	
	void OnTriggerEnter(Collider other)
	{
	    CarController c = other.attachedRigidbody.GetComponent<CarController>();
		CarTools ct = other.attachedRigidbody.GetComponent<CarTools>();
		if (c == null || ct == null || c.isUserControl == false)
		{
			return ;
		}
		
		// Both bounds are strict; with defaults 1 and 10, index 5 jumps to 10, while 1 or 10 stays
		// as it is.
		if (ct.curIdx < target && ct.curIdx > curentIdxMin)
		{
			ct.curIdx = target;
		}
			
	    
	}
}
