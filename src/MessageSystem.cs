using UnityEngine;

/// <summary>
/// Sends a message to every kart: its CarController and its AI driver take it as OnMessage.
/// </summary>
public class MessageSystem : MonoBehaviour
{
	public static MessageSystem Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void MessageToAllCars(CarMessageType type)
	{
		Telegram gram = new Telegram(type);
		foreach (GameObject car in CarsManager.Instance.carsGameObject)
		{
			if (car)
			{
				car.SendMessage("OnMessage", gram, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
