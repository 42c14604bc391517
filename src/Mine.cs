/*
 * Trap that, on any trigger contact, finds the touching car and reports a Mine hit with its owner
 * to that car's PropsController. It then spawns explosionPrefab at its own pose and destroys
 * itself. Its owner can touch it for 3 seconds after enabling without setting it off.
 */
using UnityEngine;

// 地雷组件：接触到地雷则引爆
public class Mine : MonoBehaviour {
	
	public GameObject owner;		// 这两颗地雷属于谁
	public GameObject explosionPrefab;
	
	private float  startTime;
	
	void OnEnable()
	{
		startTime = Time.time;
	}
	
	GameObject GetCarObject(Transform t)
	{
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
				props.OnPropAttack(PropType.Mine, owner);
			}
		}
		LifeEnd();
	}
	
	void LifeEnd()
	{
		// The explosion is created before Destroy, which is deferred, so transform is still
		// readable here.
		Instantiate(explosionPrefab, transform.position, transform.rotation);
		Destroy(gameObject); // 销毁自身
	}
}
