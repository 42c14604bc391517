using UnityEngine;

/// <summary>
/// Sends a message to every kart.
/// </summary>
public class MessageSystem : MonoBehaviour
{
	public static MessageSystem Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void MessageToAllCars(CarMessageType type) { }
}
