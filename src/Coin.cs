using UnityEngine;

/// <summary>
/// A coin on the track: the player's kart picks it up.
/// </summary>
public class Coin : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		Rigidbody body = other.attachedRigidbody;
		CarController controller = body ? body.GetComponent<CarController>() : null;
		if (controller && controller.isUserControl)
		{
			body.GetComponent<CarTools>().OnGetCoin();
			AudioManager.Instance.PlayGetCoin();
			gameObject.SetActiveRecursively(false);
		}
	}
}
