/*
 * Trap that, on any trigger contact, finds the touching car, reports a banana hit with its owner
 * to that car's PropsController, then destroys itself. Its own owner is ignored for 3 seconds
 * after enabling.
 */
using UnityEngine;

public class Banana : MonoBehaviour {

	public GameObject owner;		// 这两颗炸弹属于谁

	private float  startTime;

	void OnEnable()
	{
		startTime = Time.time;
	}

	GameObject GetCarObject(Transform t)
	{
		// Climbs to the first ancestor with a Rigidbody; if none, logs and returns the root.
		while (t.GetComponent<Rigidbody>() == null)
		{
			if (t.parent)
			{
				t = t.parent;
			}
			else
			{
				Debug.LogError("can't find Car GameObject " + t.name);
				break;
			}
		}

		return t.gameObject;
	}

	void OnTriggerEnter(Collider c)
	{
		GameObject go = GetCarObject(c.transform);
		if (go == owner && Time.time < startTime + 3.0f) return; // 碰到自己3秒不会爆炸

		if (go)
		{
			var props = go.GetComponent<PropsController>();
			if (props)
			{
				props.OnPropAttack(PropType.banana, owner);
			}
		}
		LifeEnd();
	}
	
	void LifeEnd()
	{
		Destroy(gameObject); // 销毁自身
	}
}
