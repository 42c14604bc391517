// Stand-in for the vehicle-physics package (CarController, CarDynamics, Axles, Wheel,
// SoundController, CarCameras): the members the game's scripts call.
using UnityEngine;

public class CarController : MonoBehaviour
{
	public bool isUserControl;
	public float steering;

	public void OnDead() { }
	public void Relive() { }
	public void SmoothStopCar() { }
}

public class CarDynamics : MonoBehaviour
{
	public CarController carController;

	public void OnDead() { }
	public void Relive() { }
	public bool Check_Car_If_Blocked() { return false; }
}

public class Wheel : MonoBehaviour
{
	public bool IsShowPath;
	public bool banana;
}

public class Axles : MonoBehaviour
{
	public Wheel[] allWheels = new Wheel[0];
}

public class SoundController : MonoBehaviour
{
	public void SetSfx(bool on) { }
	public void CollisionWithObject(float strength) { }
}

public class CarCameras : MonoBehaviour
{
	public void SetLookAt() { }
}
