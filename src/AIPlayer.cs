using UnityEngine;

/// <summary>
/// An AI kart's driver: a state machine that waits in ReadyState and, on
/// Transition.StartRacing, races along WayPointsMgr's waypoints. The kart's CarController takes
/// throttle and steering from here.
/// </summary>
public class AIPlayer : MonoBehaviour
{
	/// <summary>The angle to the target, in degrees, at which the AI steers fully before CarTools.AISteerFactor.</summary>
	public float fullSteerAngle = 30f;
	public float throttle;
	public float steering;

	private FSMState current;
	private CarTools tools;

	void Awake()
	{
		tools = GetComponent<CarTools>();
	}

	void Start()
	{
		if (current == null)
		{
			SetState(new ReadyState(this));
		}
	}

	void SetState(FSMState state)
	{
		current = state;
		current.DoBeforeEntering();
	}

	public void SetTransition(Transition t)
	{
		if (t == Transition.StartRacing)
		{
			SetState(new RacingState(this));
		}
	}

	void OnMessage(Telegram gram)
	{
		if (current == null)
		{
			SetState(new ReadyState(this));
		}
		current.OnMessage(gram);
	}

	void FixedUpdate()
	{
		if (current != null)
		{
			current.Reason();
			current.Act();
		}
	}

	public void StopMove()
	{
		throttle = 0f;
		steering = 0f;
	}

	/// <summary>
	/// Steers for the kart's target waypoint, by the angle to it times CarTools.AISteerFactor,
	/// and holds to the waypoint's max speed in km/h where it has one.
	/// </summary>
	public void DriveToTarget()
	{
		WayPointsMgr mgr = WayPointsMgr.Instance;
		if (tools.isDead || tools.finished || mgr.len == 0)
		{
			StopMove();
			return;
		}
		Vector3 to = mgr.wayPoints[tools.curIdx] - transform.position;
		float angle = Mathf.DeltaAngle(transform.eulerAngles.y, Quaternion.LookRotation(to).eulerAngles.y);
		steering = Mathf.Clamp(angle / fullSteerAngle * tools.AISteerFactor, -1f, 1f);
		float limit = mgr.GetMaxSpeed(tools.curIdx);
		CarController controller = GetComponent<CarController>();
		throttle = limit > 0f ? Mathf.Min(1f, limit / 3.6f / controller.maxSpeed) : 1f;
	}
}
