/*
 * Works out three waits from now: until the stored energy-full time while it lies ahead, until the
 * next 08:00, and, while PlayerData.HasBuySale is false, until 42 hours after the saved
 * "EnterTick" time.
 */
using UnityEngine;
using System;

public class AlarmManager : MonoBehaviour
{
    void OnApplicationFocus(bool focusStatus)
    {
		
    }

    public static void SetAlarm()
    {
        TimeSpan ts;

		if (DateTime.Now < EnergyManager.GetFullTime())
		{
			ts = EnergyManager.GetFullTime() - DateTime.Now;
        	double totalMin = ts.TotalMinutes;
		}
		 
		DateTime now = DateTime.Now;
		
		if (now.Hour < 8)
		{
		    now = DateTime.Today;
			ts = now.AddHours(8) - DateTime.Now;
        	double totalMin = ts.TotalMinutes;
		} else {
			now = DateTime.Today;
			// Midnight today plus 32 hours is 08:00 tomorrow, so at 15:00 the wait is 17 hours.
			ts = now.AddHours(32) - DateTime.Now;
        	double totalMin = ts.TotalMinutes;
		}

        if (!PlayerData.HasBuySale)
        {
            // DateTime.Parse throws if the saved "EnterTick" text is not a readable date.
            DateTime enterDate = DateTime.Parse(PlayerPrefs.GetString("EnterTick"));
            
			DateTime buySaleDate = enterDate.AddHours(42); 
			
			if (buySaleDate > DateTime.Now)
			{
				ts = buySaleDate - DateTime.Now;
            	double totalMin = ts.TotalMinutes;
			}
			 
        }	
		
    }

    void OnApplicationQuit()
    {
		
    }
}
