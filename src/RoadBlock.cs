using UnityEngine;

/// <summary>
/// A road block dropped on the track: the first kart to run into it is stopped for a moment.
/// Its owner passes it freely for 3 seconds, as with mines and bananas.
/// </summary>
public class RoadBlock : MonoBehaviour
{
	public GameObject owner;

	private float startTime;

	void OnEnable()
	{
		startTime = Time.time;
	}

	void OnTriggerEnter(Collider c)
	{
		Rigidbody body = c.attachedRigidbody;
		if (body == null || (body.gameObject == owner && Time.time < startTime + 3.0f))
		{
			return;
		}
		PropsController mgr = body.GetComponent<PropsController>();
		if (mgr)
		{
			mgr.OnPropAttack(PropType.RoadBlock, owner);
		}
		Destroy(gameObject);
	}
}
