/*
 * MonoBehaviour that exposes the first instance to awaken through a static property; any later
 * instance logs an error and is not stored.
 */
using UnityEngine;

public class TestGUI : MonoBehaviour {

	/// <summary>
	/// 全局静态类的实例
	/// </summary>
	public static TestGUI Instance { get; private set; }

	private void Awake()
	{	
		if (Instance == null)
		{
			Instance = this;
		}
		else {
			Debug.LogError("Too many TestGUI!");
		}
	}

	public void Update(){
	}


}
