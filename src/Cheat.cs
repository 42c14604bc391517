/*
 * Each physics step, the rigidbody's x and z spin is limited to the set maxima, keeping its sign,
 * and y spin is left unchanged.
 */
using UnityEngine;

public class Cheat : MonoBehaviour 
{
	public float maxAnglarVelocityX = 0.4f;
	public float maxAnglarVelocityZ = 0.4f;
	
	void Start () 
	{
		
	}
	
	void FixedUpdate()
	{
		Vector3 velo = rigidbody.angularVelocity;
		
		if(Mathf.Abs(velo.x) > maxAnglarVelocityX){
			velo.x = Mathf.Sign(velo.x) * maxAnglarVelocityX;
		}
		
		if(Mathf.Abs(velo.z) > maxAnglarVelocityZ){
			velo.z = Mathf.Sign(velo.z) * maxAnglarVelocityZ;
		}
		
		rigidbody.angularVelocity = velo;
	}
}
