using UnityEngine;

/// <summary>
/// Debug switches and logging. The switches are off in a release build.
/// </summary>
public class MyDebug
{
	public static bool Test = false;
	public static bool AllLevelOpen = false;
	public static bool UseEditorPathSetting = false;

	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void Print(string message)
	{
		Debug.Log(message);
	}

	public static void Assert(bool condition, string message = "")
	{
		if (!condition)
		{
			Debug.LogError("Assert failed! " + message);
		}
	}
}
