/*
 * Enables the collider set for the current track path. The path comes from GameData unless the
 * editor debug flag keeps the inspector value; only paths 1, 2 and 3 enable a collider root, and
 * any other value enables none.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour 
{
	public GameObject path1Colliders = null;
	public GameObject path2Colliders = null;
	public GameObject path3Colliders = null;

	public int path = 1;
	public static ObstacleManager Instance {
		get;
		private set;
	}
	private void Awake() {
		if(Instance == null)
			Instance = this;
		else
			Debug.LogError("Too many ObstacleManager!");
		Init();
	}
	
	// Use this for initialization
	private void Init () 
	{
		if(!MyDebug.UseEditorPathSetting)
		{
			if(GameData.Instance)
			{
				path = GameData.Instance.GetCurrentPath();
			}
			else
				Debug.LogError("class GameData is null!");
		}
		switch(path)
		{
		case 1:
			path1Colliders.SetActiveRecursively(true);
			break;
		case 2:
			path2Colliders.SetActiveRecursively(true);
			break;
		case 3:
			path3Colliders.SetActiveRecursively(true);
			break;
		}
	}
}
