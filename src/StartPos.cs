/*
 * Holds each path's start transforms and returns the set for GameData's current path number. Any
 * number other than 2 or 3 falls back to path1.
 */
using UnityEngine;

/// <summary>
/// The start positions of each path.
/// </summary>
public class StartPos : MonoBehaviour
{
	public static StartPos Instance { get; private set; }

	public Transform[] path1;
	public Transform[] path2;
	public Transform[] path3;

	void Awake()
	{
		Instance = this;
	}

	public Transform[] GetCurrentPath()
	{
		switch (GameData.Instance.GetCurrentPath())
		{
			case 2:
				return path2;
			case 3:
				return path3;
			default:
				return path1;
		}
	}
}
