using UnityEngine;

/// <summary>
/// Sets a kart up: seats the driver, keeps the ragdoll prefab for a blow-up, and gives the kart
/// its stats from GameData at the player's upgrade levels, or at the level's car level for the AI.
/// </summary>
public class CarSetUp : MonoBehaviour
{
	public CarName carName;
	public Transform seat;
	public float distOverGround = 0.5f;

	public void AddDriver(GameObject character)
	{
		Transform t = character.transform;
		t.parent = seat;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		GetComponent<CarTools>().character = character;
	}

	public void AddRogdoll(GameObject rogdoll)
	{
		GetComponent<CarTools>().rogdollPrefab = rogdoll;
	}

	/// <summary>
	/// The player's kart takes the colour chosen in the garage and reads each stat at PlayerData's
	/// upgrade level; an AI kart reads all of them at lv. Speeds are kept in km/h and driven in metres a second.
	/// </summary>
	public void InitCar(int lv, bool isPlayer)
	{
		CarController controller = GetComponent<CarController>();
		controller.isUserControl = isPlayer;
		GetComponent<AIPlayer>().enabled = !isPlayer;
		if (isPlayer)
		{
			GetComponentInChildren<Renderer>().material.color = GameData.GetCarColor(carName, PlayerData.GetCarColorIndex(carName));
		}
		GameData data = GameData.Instance;
		controller.maxSpeed = data.GetCarLvData(carName, CarUpadeteType.MaxSpeed, Level(lv, isPlayer, CarUpadeteType.MaxSpeed)) / 3.6f;
		controller.accelerationTime = data.GetCarLvData(carName, CarUpadeteType.Acceleration, Level(lv, isPlayer, CarUpadeteType.Acceleration));
		controller.handling = data.GetCarLvData(carName, CarUpadeteType.Handling, Level(lv, isPlayer, CarUpadeteType.Handling));
		GetComponent<Rigidbody>().mass = data.GetCarLvData(carName, CarUpadeteType.Weight, Level(lv, isPlayer, CarUpadeteType.Weight));
		GetComponent<PropsController>().n2oSpeed = data.GetCarLvData(carName, CarUpadeteType.N2o, Level(lv, isPlayer, CarUpadeteType.N2o)) / 3.6f;
	}

	int Level(int lv, bool isPlayer, CarUpadeteType type)
	{
		return isPlayer ? PlayerData.GetCarLv(carName, type) : lv;
	}
}
