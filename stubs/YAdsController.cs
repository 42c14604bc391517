// Stand-in for the ads SDK's wrapper: a toast is printed, and Exit quits the game. No ad is
// shown.
using UnityEngine;

public class YAdsController
{
	public static void ShowToast(string text)
	{
		Debug.Log("[toast] " + text);
	}

	public static void Exit()
	{
		Application.Quit();
	}
}
