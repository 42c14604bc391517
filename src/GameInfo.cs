using UnityEngine;

/// <summary>
/// The race's message line and the knockout countdown. A message with a time of zero or less
/// stays until hidden.
/// </summary>
public class GameInfo : MonoBehaviour
{
	public UILabel message;
	public UILabel knockOut;

	public void ShowGameInfo(string msg, float time)
	{
		message.text = msg;
		message.enabled = true;
		CancelInvoke("HideGameInfo");
		if (time > 0f)
		{
			Invoke("HideGameInfo", time);
		}
	}

	public void HideGameInfo()
	{
		message.enabled = false;
	}

	public void ShowKnockOutTime(int seconds)
	{
		knockOut.text = seconds.ToString();
		knockOut.enabled = true;
	}

	public void HideKnockOutTime()
	{
		knockOut.enabled = false;
	}
}
