using UnityEngine;

/// <summary>
/// The finish line's trigger: a kart crossing it reports to its CarTools.
/// </summary>
public class FinishZone : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		Rigidbody body = other.attachedRigidbody;
		CarTools tools = body ? body.GetComponent<CarTools>() : null;
		if (tools)
		{
			tools.OnEnterFinishZone();
		}
	}
}
