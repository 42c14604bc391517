using UnityEngine;

/// <summary>
/// A prop point on the track, marked by PropPointsManager's star sphere: a kart that holds no prop
/// gets GameData's pick, and the sphere comes back after a while.
/// </summary>
public class PropPoint : MonoBehaviour
{
	public float respawnTime = 2f;

	private GameObject star;

	void Awake()
	{
		star = PropPointsManager.GetPropStar();
		star.transform.position = transform.position;
	}

	void OnTriggerEnter(Collider other)
	{
		Rigidbody body = other.attachedRigidbody;
		PropsController props = body ? body.GetComponent<PropsController>() : null;
		if (!star.activeSelf || props == null || props.currentProp != PropType.NULL)
		{
			return;
		}
		props.GetProp(GameData.Instance.GetProp());
		star.SetActive(false);
		Invoke("Respawn", respawnTime);
	}

	void Respawn()
	{
		star.SetActive(true);
	}
}
