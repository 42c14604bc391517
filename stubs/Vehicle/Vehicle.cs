// Stand-in for the vehicle-physics package (CarController, CarDynamics, Axles, Wheel,
// SoundController, CarCameras): a kinematic kart. Speed rises with throttle towards the top speed
// that CarSetUp gives it, brakes, turns by steering times handling (a turning circle, whatever the speed), and sets the rigidbody's
// velocity along its heading. The player's kart auto-accelerates once the race is on and steers
// from the input as PlayerData.controlType says; an AI kart takes throttle and steering from its
// AIPlayer.
using UnityEngine;

public class CarController : MonoBehaviour
{
	/// <summary>Turning radius in metres at full steering and handling 1; it widens as either drops.</summary>
	public const float MinRadius = 10f;

	public bool isUserControl;
	public float steering;
	public float throttle;
	public bool brake;
	/// <summary>Top speed in metres a second; CarSetUp sets it and the other stats.</summary>
	public float maxSpeed = 10f;
	/// <summary>Seconds from standstill to top speed.</summary>
	public float accelerationTime = 5f;
	public float handling = 1f;
	public float speedFactor = 1f;
	public float speed;

	private bool hold;
	private bool dead;
	private bool stopping;
	private Rigidbody body;
	private Axles axles;
	private AIPlayer aiPlayer;

	void Awake()
	{
		body = GetComponent<Rigidbody>();
		axles = GetComponent<Axles>();
		aiPlayer = GetComponent<AIPlayer>();
	}

	/// <summary>Ready holds the kart at the start; Go frees it.</summary>
	void OnMessage(Telegram gram)
	{
		hold = gram.type == CarMessageType.Ready;
	}

	public void OnDead()
	{
		dead = true;
	}

	public void Relive()
	{
		dead = false;
	}

	public void SmoothStopCar()
	{
		stopping = true;
	}

	float SteeringInput()
	{
		if (PlayerData.controlType == ControlType.Acceleration)
		{
			return Mathf.Clamp(Input.acceleration.x, -1f, 1f);
		}
		if (Input.touchCount == 0)
		{
			return 0f;
		}
		// A touch steers by how far it is from the screen's middle.
		return Mathf.Clamp(Input.GetTouch(0).position.x / Screen.width * 2f - 1f, -1f, 1f);
	}

	void FixedUpdate()
	{
		if (isUserControl)
		{
			steering = SteeringInput();
			throttle = GameManager.Instance && GameManager.Instance.startRacing ? 1f : 0f;
		}
		else if (aiPlayer)
		{
			steering = aiPlayer.steering;
			throttle = aiPlayer.throttle;
		}
		if (hold || dead)
		{
			speed = 0f;
			body.velocity = Vector3.zero;
			return;
		}
		float dt = Time.deltaTime;
		float top = maxSpeed * speedFactor;
		float target = stopping || brake ? 0f : throttle * top;
		float rate = target > speed ? top / accelerationTime : (brake ? maxSpeed : maxSpeed / 2f);
		speed = Mathf.MoveTowards(speed, target, rate * dt);

		bool spin = false;
		foreach (Wheel w in axles.allWheels)
		{
			spin |= w.banana;
		}
		if (spin)
		{
			transform.Rotate(0f, 540f * dt, 0f);
			speed = Mathf.MoveTowards(speed, 0f, top * dt);
		}
		else
		{
			transform.Rotate(0f, steering * handling * speed / MinRadius * Mathf.Rad2Deg * dt, 0f);
		}
		body.velocity = transform.forward * speed;
	}
}

public class CarDynamics : MonoBehaviour
{
	/// <summary>Seconds at near-zero speed during the race before the kart counts as blocked.</summary>
	public float blockedTime = 3f;
	public CarController carController;

	private float stillFor;

	public void OnDead()
	{
		stillFor = 0f;
	}

	public void Relive()
	{
		stillFor = 0f;
	}

	void FixedUpdate()
	{
		bool racing = GameManager.Instance && GameManager.Instance.startRacing;
		stillFor = racing && carController.speed < 0.5f ? stillFor + Time.deltaTime : 0f;
	}

	public bool Check_Car_If_Blocked()
	{
		return stillFor > blockedTime;
	}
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

/// <summary>The engine and crash sounds: nothing is heard, so it keeps whether effects are on.</summary>
public class SoundController : MonoBehaviour
{
	public bool sfxOn = true;

	public void SetSfx(bool on)
	{
		sfxOn = on;
	}

	public void CollisionWithObject(float strength)
	{
	}
}

/// <summary>Keeps the camera behind the player's kart.</summary>
public class CarCameras : MonoBehaviour
{
	public float distance = 6f;
	public float height = 3f;

	void LateUpdate()
	{
		SetLookAt();
	}

	public void SetLookAt()
	{
		GameObject car = CarsManager.Instance ? CarsManager.Instance.GetUserCar() : null;
		if (car == null)
		{
			return;
		}
		Transform t = car.transform;
		transform.position = t.position - t.forward * distance + Vector3.up * height;
		transform.rotation = t.rotation;
	}
}
