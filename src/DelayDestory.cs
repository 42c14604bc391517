/*
 * Destroys its GameObject time seconds after Start, 20 by default.
 */
using UnityEngine;

public class DelayDestory : MonoBehaviour {
	
	public float time = 20;
	
	void Start()
	{
	    Invoke("Destory", time);	
	}
	
	void Destory()
	{
	    Destroy(this.gameObject);	
	}
}
