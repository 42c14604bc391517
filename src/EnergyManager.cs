/*
 * Keeps an encrypted energy count of up to 10 and a saved time when energy will be full again.
 * Spending energy pushes that time 15 minutes later. GetEnergy rebuilds the count from the minutes
 * still left and writes it back.
 */
using UnityEngine;
using System;

public class EnergyManager : MonoBehaviour
{
	private const string ENERGY = "energy";

	public const int maxEnergy = 10;
	public const int EnergyRefreshMinute = 15;

    public static int GetEnergy()
    {
        int energy = EncryptedPlayerPrefs.GetInt(ENERGY, maxEnergy);

		if (energy < maxEnergy)
		{
			 //计算体力回复的数量
	        DateTime fullTime = GetFullTime();
	        DateTime now = DateTime.Now;
	        TimeSpan ts = fullTime - now;
			
	        if (ts.TotalSeconds <= 0)
	        {
	            energy = maxEnergy;
				
				// The wait is over, so energy is set to 10 and the full time is reset to now.
				FullEnergy();
	        }
	        else
	        {
	            // This rounds the remaining minutes up to whole 15-minute units: 20 minutes left
	            // gives 34.99 / 15, which is 2, so energy is 8. With 15 minutes left the count is
	            // 1, so energy is 9.
	            int minus = (int)((ts.TotalMinutes + EnergyRefreshMinute - 0.01f) / EnergyRefreshMinute);
	            energy = maxEnergy - minus;
	            energy = Mathf.Clamp(energy, 0, maxEnergy);
	            EncryptedPlayerPrefs.SetInt(ENERGY, energy);
	        }
		}
        
		return energy;
    }
	
	public static void FullEnergy()
	{
	    EncryptedPlayerPrefs.SetInt(ENERGY, maxEnergy);
        EncryptedPlayerPrefs.SetString("EnergyFullTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
	}

    public static void SetEnergy(int v)
    {
       
        if (v < 0 || v > maxEnergy)
        {
			Debug.LogError(string.Format("energy number is invaild! v={0} ", v.ToString()));
			// Out-of-range values are logged and clamped, not rejected.
			v = Mathf.Clamp(v, 0, maxEnergy);
        }
        EncryptedPlayerPrefs.SetInt(ENERGY, v);
    }

    public static DateTime GetFullTime()
    {
        
		
		// On first use the full time is set to now, so energy reads as full.
		if (EncryptedPlayerPrefs.GetString("EnergyFullTime", String.Empty).Equals(String.Empty))
        {
			EncryptedPlayerPrefs.SetString("EnergyFullTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        return DateTime.Parse(EncryptedPlayerPrefs.GetString("EnergyFullTime", String.Empty));
    }

    public static void ChangeFullTime(float minutes)
    {
        DateTime start;
        // When energy is not full, the new wait adds to the existing full time. When it is full,
        // the wait starts from now and the count drops to 9.
        if (EncryptedPlayerPrefs.GetInt(ENERGY, maxEnergy) != maxEnergy)
        {
            start = GetFullTime();
        }
        else
        {
            start = DateTime.Now;
            SetEnergy(maxEnergy - 1);
        }

        EncryptedPlayerPrefs.SetString("EnergyFullTime", start.AddMinutes(minutes).ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void CostOneEnergy()
    {
        ChangeFullTime(EnergyRefreshMinute);
    }
	
	public static void InitEnegy()
	{
	    EncryptedPlayerPrefs.SetInt(ENERGY, maxEnergy);
	}
	
	public static bool IsEnergyFull()
	{
	    return GetEnergy() == maxEnergy;
	}
}
