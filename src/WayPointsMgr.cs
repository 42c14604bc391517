/*
 * Singleton that holds the AI route as a closed loop of waypoints. Start picks pathA, pathB or
 * pathC from currentPath, taken from GameData unless the editor setting keeps the inspector value.
 * It then caches each point's world position and its distance to the previous point. AI callers
 * keep a target index and call GetTargetIdx to advance it. They also use helpers that measure and
 * project along the segment from the previous point to the target, with indices wrapping modulo
 * len.
 */
using UnityEngine;

public class WayPointsMgr : MonoBehaviour
{
	public static WayPointsMgr Instance { get; private set; }

	public void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Debug.LogError("Too many EntityManager!");
		}
	}

	/// <summary>
	/// Valid values are 1 to 3; any other value leaves path as set in the inspector and
	/// OnDrawGizmos draws nothing.
	/// </summary>
	public int currentPath = 1;

	// ai 路点
	public WayPoint[] path;
	public Vector3[]  wayPoints;
	public Vector3[]  cacheNormal;
	private float[]   distBetweenPoints;
	public  int       len;

	/// <summary> start </summary>
	public WayPoint[] pathA;
	/// <summary> end </summary>
	public WayPoint[] pathB;
	/// <summary> before start </summary>
	public WayPoint[] pathC;

	public void Start()
	{
		Init();
		GetCurrentWayPoints();
	}

	private void Init()
	{
		if (MyDebug.UseEditorPathSetting)
		{
			return;
		}

		if (GameData.Instance)
		{
			currentPath = GameData.Instance.GetCurrentPath();
		}
		else
		{
			Debug.LogError("class GameData is null!");
		}
	}

	private void OnDrawGizmos()
	{
		if (currentPath == 1)
		{
			for (int i = 0; i < pathA.Length; i++)
			{
				Gizmos.DrawSphere(pathA[i].pos.position, 0.5f);
			}
		}

		if (currentPath == 2)
		{
			for (int i = 0; i < pathB.Length; i++)
			{
				Gizmos.DrawSphere(pathB[i].pos.position, 0.5f);
			}
		}

		if (currentPath == 3)
		{
			for (int i = 0; i < pathC.Length; i++)
			{
				Gizmos.DrawSphere(pathC[i].pos.position, 0.5f);
			}
		}
	}

	private void GetCurrentWayPoints()
	{
		switch (currentPath)
		{
			case 1:
			{
				path = pathA;
				break;
			}
			case 2:
			{
				path = pathB;
				break;
			}
			case 3:
			{
				path = pathC;
				break;
			}
		}
		len = path.Length;
		if (len == 0)
		{
			return;
		}

		// 缓存用来计算, 提高效率
		wayPoints = new Vector3[len];
		// Positions are read once at Start, so markers moved later are not reflected.
		for (int i = 0; i < len; ++i)
		{
			wayPoints[i] = path[i].pos.position;
		}

		cacheNormal        = new Vector3[len];
		distBetweenPoints  = new float[len];
		for (int i = 0; i < len; ++i)
		{
			// Entry i is the length of the segment that ends at i; for i 0 it wraps to the last
			// point.
			distBetweenPoints[i] = Vector3.Distance(wayPoints[i], wayPoints[PreIdx(i)]);
		}
	}

	public PointType GetPointType(int idx)
	{
		return path[idx].pointType;
	}

	// 上一个路点
	public int PreIdx(int curIdx)
	{
		// With len 5, PreIdx(0) is 4 and NextIdx(4) is 0; with len 0 the modulo throws
		// DivideByZeroException.
		return (curIdx + len - 1) % len;
	}

	public int NextIdx(int curIdx)
	{
		return (curIdx + 1) % len;
	}

	public void GetPosition(int curIdx, out Vector3 pos)
	{
		pos = wayPoints[curIdx];
	}

	public void GetPrePos(int curIdx, out Vector3 pos)
	{
		pos = wayPoints[PreIdx(curIdx)];
	}

	public float GetMaxSpeed(int idx)
	{
		return path[idx].maxSpeed;
	}

	public bool IsCliff(int idx)
	{
		return path[idx].pointType == PointType.Cliff;
	}

	/// <summary> 判断或者变更当前的目标点 </summary>
	public void GetTargetIdx(ref int curIdx, Vector3 pos)
	{
		if (len == 0)
		{
			return;
		}

		int preIdx = PreIdx(curIdx);

		Vector3 dirA = wayPoints[curIdx] - wayPoints[preIdx];
		Vector3 dirB = wayPoints[curIdx] - pos;
		// 目标在后方切换
		if (Vector3.Dot(dirA, dirB) <= 0)
		{
			curIdx = NextIdx(curIdx);
		}
	}

	/// <summary> 目标得Square距离</summary>
	public float GetDistToTargetSqr(int curIdx, Vector3 pos)
	{
		return (wayPoints[curIdx] - pos).sqrMagnitude;
	}

	/// <summary> 当前目标->上一个目标点的连线的最近点. 用于表示当前位置应当在的地点 </summary>
	public void GetNearestPointOnPath(int curIdx, Vector3 pos ,out Vector3 o)
	{
		float disToCur      = GetTargetDist(pos, curIdx);
		// Remaining distance over segment length: with 4 of 10 left the rate is 0.4, 6 units past
		// the previous point; Vector3.Lerp clamps, so a negative rate past the target gives the
		// target.
		float lerpRate      =  disToCur / distBetweenPoints[curIdx];
		o                   = Vector3.Lerp(wayPoints[curIdx], wayPoints[PreIdx(curIdx)], lerpRate);
		o.y                 += 0.5f;
	}

	public float GetTargetDist(Vector3 pos, int curIdx)
	{
		// Zero x and z are taken as not yet cached, so a purely vertical segment is normalised
		// again on every call.
		if (cacheNormal[curIdx].x == 0 && cacheNormal[curIdx].z == 0)
		{
			cacheNormal[curIdx] = Vector3.Normalize(wayPoints[curIdx]-wayPoints[PreIdx(curIdx)]);
		}

		Vector3 diff        = wayPoints[curIdx]-pos;
		// This is a signed distance along the segment; it goes negative past the target.
		return Vector3.Dot(cacheNormal[curIdx],diff);
	}

	public void GetCurrentPathDir(int curIdx, out Vector3 dir)
	{
		int preIdx = PreIdx(curIdx);
		// Computed fresh here rather than read from cacheNormal.
		dir        = (wayPoints[curIdx] - wayPoints[preIdx]).normalized;
	}
}
