/*
 * Shows the pickup points for the current track path and spawns prop spheres. Awake first
 * deactivates this whole object, and coin games stop there. Other modes read the path (from
 * GameData unless the editor flag is set) and activate that path's points. GetPropStar loads its
 * prefab once into a static field and instantiates a new copy on each call.
 */
using UnityEngine;

public class PropPointsManager : MonoBehaviour 
{
	public GameObject[] path1Points;
	public GameObject[] path2Points;
	public GameObject[] path3Points;
	public int path = 1;
	private static Object propSpherePrefab;
	
	public static PropPointsManager Instance {
		get;
		private set;
	}
	void Awake() 
	{
		if(Instance == null)
			Instance = this;
		else
			Debug.LogError("Too many PropPointsManager!");
		gameObject.SetActiveRecursively(false);
		if(GameData.Instance.GetGameType() == GameType.Coin)
			return;
		Init();
		SetPath();
	}
	
	void Start () 
	{
	}
	
	private void Init()
	{
		if(MyDebug.UseEditorPathSetting) 
			return;
		if(GameData.Instance)
		{
			path = GameData.Instance.GetCurrentPath();
		}
		else
			Debug.LogError("class GameData is null!");
	}
	
	private void SetPath()
	{
		switch(path)
		{
		case 1:
			ShowGameObjects(path1Points);
			break;
		case 2:
			ShowGameObjects(path2Points);
			break;
		case 3:
			ShowGameObjects(path3Points);
			break;
		}
	}
	
	private void ShowGameObjects(GameObject[] gameObjs)
	{
		for(int i = 0; i < gameObjs.Length; i++)
		{
			gameObjs[i].active = true;
		}
	}
	
	public static GameObject GetPropStar()
	{
		if(propSpherePrefab == null)
		{
			propSpherePrefab = Resources.Load("Props/propSphere");
			if(propSpherePrefab == null)
			{
				Debug.LogError("Cann't find the propSphere prefab!");
				return null;
			}
		}
		return Instantiate(propSpherePrefab) as GameObject;
	}
	
	/// <summary>
	/// Draws a red sphere of radius 1 at each child transform, only outside play mode and skipping
	/// any at the world origin; GetComponentsInChildren also returns this object's own transform.
	/// </summary>
	void OnDrawGizmos()
	{
		if(Application.isPlaying)
			return;
		Gizmos.color = Color.red;
		Transform[] childPropPoints = this.gameObject.GetComponentsInChildren<Transform>();
		for(int i = 0; i < childPropPoints.Length; i++)
		{
			if(childPropPoints[i].position == Vector3.zero)
				continue;
			Gizmos.DrawSphere(childPropPoints[i].position, 1.0f);
		}
	}
}
