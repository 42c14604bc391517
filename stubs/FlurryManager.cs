// Stand-in for the Flurry analytics wrapper: each event is printed instead of sent.
using UnityEngine;

public class FlurryManager
{
	static void Event(string name, object value)
	{
		Debug.Log("[analytics] " + name + " " + value);
	}

	public static void TutorialPass(int step) { Event("TutorialPass", step); }
	public static void PlayLevel(int level) { Event("PlayLevel", level); }
	public static void GameResult(int level, int stars) { Event("GameResult", level + " " + stars); }
	public static void GameFinishRetry(int level) { Event("GameFinishRetry", level); }
	public static void GamePauseRetry(int level) { Event("GamePauseRetry", level); }
	public static void GetCharacter(int character, string way) { Event("GetCharacter", character + " " + way); }
	public static void BuyThings(string thing) { Event("BuyThings", thing); }
}
