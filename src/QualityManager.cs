/*
 * Rates the device Low, Medium or High. The rating is detected once, on the first read of
 * CurrentQuality, from system and graphics memory, or set on request from screen width. Memory
 * sizes are in megabytes: system memory below 500 rates Low and below 900 Medium; graphics memory
 * below 130 rates Low and below 300 Medium. Example: 1024 MB of RAM rates High.
 */
using UnityEngine;

public class QualityManager  {

	public static bool hasInit = false;
	public QualityManager()
	{
		
	}

	static private Quality currentQuality = Quality.Low;
	static public Quality CurrentQuality
	{ 
		get 
		{ 
			if(!hasInit)
			{
				DetectQuality();
			}
			return currentQuality;
		}
	}
	static void DetectQuality()
	{
		hasInit = true;
		
		Quality mQuality = GetMemoryQuality();
		Quality gQuality = GetGMemoryQuality();
		
		// When the graphics rating is lower than the memory rating, the result is the memory
		// rating's enum value minus 100.
		if(gQuality < mQuality)
			currentQuality = mQuality - 100;
		else
			currentQuality = mQuality;
		
		MyDebug.Print(currentQuality.ToString());
		MyDebug.Log("Quality :" + currentQuality);
		MyDebug.Log("Mem: " + SystemInfo.systemMemorySize);
		MyDebug.Log("Graphic Mem :" + SystemInfo.graphicsMemorySize );
	}
	
	static public Quality GetMemoryQuality()
	{
		int Mem = SystemInfo.systemMemorySize;
		if(Mem < 500)
		{
			return Quality.Low;
		}
		else if(Mem < 900)
		{
			return Quality.Medium;
		}
		else
		{
			return Quality.High;
		}
			
	}
	
	static public Quality GetGMemoryQuality()
	{
		int gMem = SystemInfo.graphicsMemorySize;
		if(gMem < 130)
		{
			return Quality.Low;
		}
		else if(gMem < 300)
		{
			return Quality.Medium;
		}
		else
		{
			return Quality.High;
		}
	}

	/// <summary>
	/// This does not set hasInit, so if it runs before the first read of CurrentQuality, that read
	/// replaces the value with memory detection.
	/// </summary>
	static public void SetQualityByScreenWidth () 
	{
		if (Screen.width < 800) 
			currentQuality = Quality.Low;
		else if (Screen.width < 1000) 
			currentQuality = Quality.Medium;
		else 
			currentQuality = Quality.High;
		MyDebug.Log("[Set Quality] " + currentQuality.ToString());	
	}
	
	
	
}
