using UnityEngine;

/// <summary>
/// Sets a kart up: driver, ragdoll and stats.
/// </summary>
public class CarSetUp : MonoBehaviour
{
	public float distOverGround = 0.5f;

	public void AddDriver(GameObject character) { }
	public void AddRogdoll(GameObject rogdoll) { }
	public void InitCar(int lv, bool isPlayer) { }
}
