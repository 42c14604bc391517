using UnityEngine;

/// <summary>
/// Lets an action through at most the given number of times a second.
/// </summary>
public class Regulator
{
	private float interval;
	private float nextTime;

	public Regulator(float frequency)
	{
		interval = frequency > 0f ? 1f / frequency : 0f;
		nextTime = Time.time;
	}

	public bool isReady()
	{
		if (Time.time < nextTime)
		{
			return false;
		}
		nextTime = Time.time + interval;
		return true;
	}
}
