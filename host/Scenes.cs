// The host's scene builders: scenes are not written, so each builder creates the objects that
// scene's scripts need.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static void Build(int level)
	{
		if (level == 0)
		{
			BuildMenu();
		}
		else if (level == Settings.Scene(SceneManager.LoadingLevel))
		{
			new GameObject("Loading").AddComponent<Loading>();
		}
		else
		{
			BuildRace();
		}
	}

	/// <summary>A camera with UICameraController, the 3D scene and the loader of the managers.</summary>
	static void BuildMenu()
	{
		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<UICameraController>();
		new GameObject("UI3dScene").AddComponent<UI3dScene>();
		new GameObject("GameLoader").AddComponent<GameLoader>();
	}

	const int Points = 16;
	static readonly float[] Radius = { 30f, 30f, 30f };

	/// <summary>A point of path p (1 to 3) at the angle, clockwise from the finish line.</summary>
	static Vector3 OnPath(int p, float degrees, float offset = 0f)
	{
		float a = degrees * Mathf.Deg2Rad, r = Radius[p - 1] + offset;
		return new Vector3(r * Mathf.Sin(a), 0f, r * Mathf.Cos(a));
	}

	static GameObject Make(string name, Vector3 pos, float yaw = 0f, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.transform.eulerAngles = new Vector3(0f, yaw, 0f);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A ring track for each of paths 1 to 3, driven clockwise: sixteen waypoints with the last on
	/// the finish line, the finish trigger just before it, six start slots just past it, prop
	/// points, obstacle colliders and coins, the terrain under it all and the race's managers.
	/// </summary>
	static void BuildRace()
	{
		new GameObject("GameLoader").AddComponent<GameLoader>();
		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CarCameras>();
		camera.AddComponent<FastBlur>().enabled = false;

		GameObject terrain = Make("Terrain", new Vector3(0f, -0.5f, 0f));
		terrain.tag = "Terrain";
		terrain.layer = LayerMask.NameToLayer(LayerName.TerrainLayer);
		terrain.AddComponent<BoxCollider>().size = new Vector3(200f, 1f, 200f);
		terrain.AddComponent<MeshRenderer>().sharedMaterial = (Material)Resources.Load("Materials/terrain");

		GameObject finish = Make("FinishLine", new Vector3(-2.5f, 0f, 30f));
		BoxCollider line = finish.AddComponent<BoxCollider>();
		line.isTrigger = true;
		line.size = new Vector3(1f, 4f, 20f);
		finish.AddComponent<FinishZone>();

		// Made inactive, so that their Awake runs once the paths are in.
		WayPointsMgr waypoints = Make("WayPointsMgr", Vector3.zero, 0f, false).AddComponent<WayPointsMgr>();
		StartPos start = Make("StartPos", Vector3.zero, 0f, false).AddComponent<StartPos>();
		PropPointsManager propPoints = Make("PropPointsManager", Vector3.zero, 0f, false).AddComponent<PropPointsManager>();
		ObstacleManager obstacles = Make("ObstacleManager", Vector3.zero, 0f, false).AddComponent<ObstacleManager>();
		CoinManager coins = Make("CoinManager", Vector3.zero, 0f, false).AddComponent<CoinManager>();
		// The paths share one ring, so its coins are laid once.
		coins.pos = Enumerable.Range(0, 8).Select(i => OnPath(1, 45f * i + 30f)).ToArray();
		for (int p = 1; p <= 3; p++)
		{
			int path = p;
			WayPoint[] wps = Enumerable.Range(0, Points).Select(i => new WayPoint
			{
				pos = Make("WayPoint" + path + "_" + i, OnPath(path, (i + 1) * 360f / Points)).transform,
				maxSpeed = 35f
			}).ToArray();
			Transform[] slots = Enumerable.Range(0, 6)
				.Select(i => Make("Start" + path + "_" + i, OnPath(path, 3f + (5 - i) * 2f, i % 2 == 0 ? -1.5f : 1.5f), 93f + (5 - i) * 2f).transform).ToArray();
			GameObject[] points = Enumerable.Range(0, 3)
				.Select(i => Make("PropPoint" + path + "_" + i, OnPath(path, 90f * (i + 1)), 0f, false)).ToArray();
			foreach (GameObject point in points)
			{
				SphereCollider area = point.AddComponent<SphereCollider>();
				area.isTrigger = true;
				area.radius = 3f;
				point.AddComponent<PropPoint>();
			}
			GameObject wall = Make("Obstacles" + path, Vector3.zero, 0f, false);
			wall.AddComponent<BoxCollider>().size = new Vector3(Radius[p - 1], 2f, Radius[p - 1]);
			switch (p)
			{
				case 1: waypoints.pathA = wps; start.path1 = slots; propPoints.path1Points = points; obstacles.path1Colliders = wall; break;
				case 2: waypoints.pathB = wps; start.path2 = slots; propPoints.path2Points = points; obstacles.path2Colliders = wall; break;
				default: waypoints.pathC = wps; start.path3 = slots; propPoints.path3Points = points; obstacles.path3Colliders = wall; break;
			}
		}

		coins.rotation = coins.pos.Select(v => Quaternion.identity).ToArray();
		foreach (Component c in new Component[] { waypoints, start, propPoints, obstacles, coins })
		{
			c.gameObject.SetActive(true);
		}

		new GameObject("TerrainManager").AddComponent<TerrainManager>();
		new GameObject("PropsSystem").AddComponent<PropsSystem>();
		new GameObject("MessageSystem").AddComponent<MessageSystem>();
		new GameObject("CarsManager").AddComponent<CarsManager>();
		new GameObject("GameManager").AddComponent<GameManager>();
	}
}
