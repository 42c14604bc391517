/*
 * Swings this object about its local X axis as a damped spring pushed by the yaw rate of the
 * nearest parent Rigidbody. FixedUpdate integrates speed and degree from spring, damper and
 * inertia terms. Update writes degree into the local rotation, clamped to ±45 with a fixed Y of
 * 90, so the stored degree itself can go past the clamp. Start disables the component when no
 * Rigidbody is found.
 */
using UnityEngine;

public class Balloon : MonoBehaviour
{
	float speed=0;
	float springForce=0;
	float damperForce=0;
	float inertiaForce=0;
	
	public float springFactor = 3.0f;
	public float damperFactor = 1.0f;
	public float inertiaFactor = 1.0f;
	
	private float degree = 45f;

	private Transform mTransform;
	
	private Rigidbody carRigidbody;
	private float lastCarAngleSpeed=0.0f;


	// Use this for initialization
	private void Awake()
	{
		mTransform = transform;
	}
	
	void Start ()
	{
		carRigidbody = mTransform.GetComponentInParent<Rigidbody>();
		if (carRigidbody == null)
		{
			enabled = false;
		}
		// Applies the starting pose at once, 45 degrees from the field initialiser, even when the
		// component has just been disabled.
		Update();
	}
	
	// Update is called once per frame
	void Update ()
	{
		eulerAngle.x          = Mathf.Clamp(degree, -45f, 45f);
		mTransform.localRotation = Quaternion.Euler(eulerAngle);
	}
	

	
	/// <summary>
	/// 计算惯性大小
	/// </summary>
	/// <returns>The inertial force</returns>
	float CalcInertialForce()
	{
		float yawRate=carRigidbody.angularVelocity.y;
		float lastAngleAcceleration=(yawRate-lastCarAngleSpeed)/Time.deltaTime;
		lastAngleAcceleration=yawRate;
		lastCarAngleSpeed=yawRate;
		// Because lastAngleAcceleration is reassigned to yawRate, the value returned is the
		// current yaw rate negated and scaled, e.g. yaw 2 rad/s with inertiaFactor 1 gives -2.
		return -lastAngleAcceleration*inertiaFactor;
	}

	void FixedUpdate()
	{
		springForce      = -degree * springFactor;
		damperForce      = -speed * damperFactor;
		inertiaForce     = CalcInertialForce();
		speed           += (springForce + damperForce + inertiaForce) * Time.deltaTime;
		degree          += speed * Time.deltaTime;
	}

	private Vector3 eulerAngle = new Vector3(0,90,0);
}
