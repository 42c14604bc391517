/*
 * Deactivates this object and its children lifeTime seconds after every enable.
 */
using UnityEngine;

public class DisableLater : MonoBehaviour
{
	public float lifeTime = 1f;
	
	void OnEnable()
	{
		Invoke ("DisableObject",lifeTime);
	}
	
	void DisableObject()
	{
		gameObject.SetActiveRecursively(false);
	}
}
