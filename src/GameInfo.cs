using UnityEngine;

/// <summary>
/// The race's message line and the knockout countdown.
/// </summary>
public class GameInfo : MonoBehaviour
{
	public void ShowGameInfo(string msg, float time) { }
	public void HideGameInfo() { }
	public void ShowKnockOutTime(int seconds) { }
	public void HideKnockOutTime() { }
}
