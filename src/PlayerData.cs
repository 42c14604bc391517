/*
 * Player progress and settings saved with PlayerPrefs, with purchases, stars, upgrades, drops and
 * start props saved through EncryptedPlayerPrefs. Coin and gem balances live only in static
 * fields, starting at 1000 and 100, unless InitCoin or InitGem load other values. Several getters
 * write a default on their first read, and reading NextLevelIdx can also advance the saved index.
 * Character gifts share the drop counters at the character value plus 7, matching GameData's drop
 * sprite table. PlayerTutorialData moves a saved tutorial state forward one enum value at a time.
 */
using UnityEngine;
using System;

public class PlayerData
{
	private static int mCoin = 1000;
	private static int mGem = 100;
	public static int LastLevelTab = 0;
	public static int MaxLevel = 1;
	/// <summary>
	/// Coin level numbers, paired by position with the cooldown hours in coinLvCD.
	/// </summary>
	public static int[] coinLv = new int[]{6,18,30,42,54};
	public static int[] coinLvCD = new int[]{6,8, 10,12, 14};

	public static CharacterName character
	{
		get
		{
			// The first read stores Lighting as the saved choice and then reads it back.
			if(!EncryptedPlayerPrefs.HasKey("PlayerCharacter"))
				character = CharacterName.Lighting;
			return (CharacterName)EncryptedPlayerPrefs.GetInt("PlayerCharacter", 0);
		}
		set
		{
			EncryptedPlayerPrefs.SetInt("PlayerCharacter", (int)value);
		}
	}
	
	public static bool IsMusicOn
	{
		get
		{
			return PlayerPrefs.GetInt("Music", 1) == 1;
		}
		set
		{

			PlayerPrefs.SetInt("Music", value ? 1 : 0);
		}
	}
	
	public static bool IsSFXOn
	{
		get
		{
			return PlayerPrefs.GetInt("sfx", 1) == 1;
		}
		set
		{

			PlayerPrefs.SetInt("sfx", value ? 1 : 0);
		}
	}

	public static CarName Car
	{
		get
		{
			// As with the character, a missing key is first filled with BeachCar.
			if(!EncryptedPlayerPrefs.HasKey("PlayerCar"))
			{
				Car = CarName.BeachCar;
			}
			return (CarName)EncryptedPlayerPrefs.GetInt("PlayerCar", 0);
		}
		set
		{
			EncryptedPlayerPrefs.SetInt("PlayerCar", (int)value);
		}
	}

	public static ControlType controlType {
		get {
			return (ControlType)PlayerPrefs.GetInt ("controlType", 0);
		}
		set {
			PlayerPrefs.SetInt ("controlType", (int)value);
		}
	}

	public static int Stars
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt("allStars", 0);
		}
		set
		{
			EncryptedPlayerPrefs.SetInt("allStars", value);
		}
	}
	
	public static int GetCarColorIndex(CarName car){
		// Keyed by the car's enum name plus "_color" and defaulting to 0, which
		// GameData.GetCarColor treats as the car's default colour.
		return PlayerPrefs.GetInt(car.ToString() + "_color", 0);
	}
	
	public static void SetCarColorIndex(CarName car, int idx){
		PlayerPrefs.SetInt(car.ToString() + "_color", idx);
	}

	public static void SetControlType(ControlType type){
		MyDebug.Log("PlayerData::SetControlType " + type);
		controlType = type;
	}

	public static int GetLevelStar(int lv)
	{
		return EncryptedPlayerPrefs.GetInt("star" + lv, 0);
	}
	
	public static void SetLevelStar(int lv, int star){
		// A zero-star result is ignored, so it never overwrites an earlier score. Any other value
		// is stored as given, even if it is lower than the saved one.
		if(star == 0)
			return;
		
		EncryptedPlayerPrefs.SetInt("star" + lv, star );	
	}

	public static bool IsLevelLocked(int lv)
	{
		// Unless the debug switch opens every level, a level stays locked while the player's total
		// Stars is below its required count.
		if(!MyDebug.AllLevelOpen){
			int lockStar = GameData.Instance.GetLevelNeedStars(lv);
			return Stars < lockStar;
		}else{
			return false;
		}
	}

	public static bool HasBuyCar(CarName car)
	{
		// The first car counts as owned without a purchase.
		if (car == CarName.BeachCar)
		{
			return true;
		}

		// Cars and characters share the "buy" key prefix followed by the enum name.
		return EncryptedPlayerPrefs.GetInt("buy" + car.ToString(), 0) != 0;
	}
	
	public static void BuyCar(CarName car)
	{
		string key = "buy" + car;
		MyDebug.Log("Buy " + car);
		EncryptedPlayerPrefs.SetInt(key, 1);
	}
	
	public static int GetCarLv(CarName car, CarUpadeteType type)
	{
		// Keyed by the car name followed by the upgrade type name, starting at 0. AddCarLv raises
		// it by one with no upper limit here.
		return EncryptedPlayerPrefs.GetInt(car.ToString() + type.ToString(), 0);
	}

	public static void AddCarLv(CarName car, CarUpadeteType type)
	{
		string key = car.ToString() + type.ToString();
		int lv = GetCarLv(car, type) + 1;
		
		EncryptedPlayerPrefs.SetInt(key, lv);
	}

	public static bool HasBuyCharacter(CharacterName cn)
	{
		// The first character counts as owned without a purchase.
		if (cn == CharacterName.Lighting)
		{
			return true;
		}

		return EncryptedPlayerPrefs.GetInt("buy" + cn, 0) != 0;
	}
	
	public static void BuyCharacter(CharacterName cn)
	{
		string key = "buy" + cn;
		MyDebug.Log("Buy" + cn);
		EncryptedPlayerPrefs.SetInt(key, 1);
	}

	public static float GetLevelBestTime(int lv) 
	{
		// Keyed by the level number plus "t". float.MaxValue stands for no time yet, so any real
		// time is smaller.
		return PlayerPrefs.GetFloat(lv + "t", float.MaxValue);
	}

	public static void SetLevelBestTime(int lv, float time) 
	{
		PlayerPrefs.SetFloat(lv + "t", time);	
	}

	#region Coin
	public static int Coin
	{
		get
		{ 
			return mCoin;
		}
		set
		{
			mCoin = value;
		}
	}

	public static void InitCoin(int num)
	{
		mCoin = num;
	}
	#endregion

	#region Gem
	public static int Gem
	{
		get
		{ 
			return mGem;
		}
		set
		{
			mGem = value;
		}
	}

	public static void InitGem(int num)
	{
		mGem = num;
	}
	#endregion

	public static bool UseCoin(int num)
	{
		// Spends only when the balance covers the whole amount; otherwise the balance is unchanged
		// and false is returned. For example, 1000 coins with a cost of 1200 returns false.
		if(num > Coin)
		{
			return false;
		}
		Coin -= num;
		return true;
	}

	public static bool UseGem(int num)
	{
		if(num > Gem)
		{
			return false;
		}
		Gem -= num;
		return true;
	}

	#region Character gift (德拉克玛)
	public static int GetCharacterGift(CharacterName cn)
	{
		return GetDropNum((int)cn + 7);
	}

	public static void UseCharacterGift(CharacterName cn, int num)
	{
		AddDrop((int)cn + 7, -num);
	}
	#endregion

	#region Drop
	public static int GetDropNum(int id)
	{
		string key = "drop" + id;
		// The test switch makes missing drop counts start at 20 instead of 0.
		if(MyDebug.Test)
			return EncryptedPlayerPrefs.GetInt(key, 20);
		else
			return EncryptedPlayerPrefs.GetInt(key, 0);
	}

	public static void SetCharacterGift(CharacterName cn, int v)
	{
		SetDropNum((int)cn + 7, v);
	}
	
	public static void SetDropNum(int id, int v)
	{
		EncryptedPlayerPrefs.SetInt("drop" + id, v);
	}

	public static void AddDrop(int id, int add)
	{MyDebug.Log("Get Drop: " + id + " ," + add);
		// Reads the count and writes it back with add applied, so a negative add from
		// UseCharacterGift lowers it, and the result is stored even below zero.
		int old = GetDropNum(id);
		SetDropNum(id, old + add);
	}
	#endregion

	#region First Enter
	public static bool isFirstEnter 
	{
		get 
		{
			return PlayerPrefs.GetInt("FirstEnter", 0) == 0;
		}
		set
		{
			// Any assignment, true or false, marks first entry as done. It also records the entry
			// time, initialises energy, turns music and sound off on low quality, and saves.
			PlayerPrefs.SetInt("FirstEnter", 1);

			PlayerPrefs.SetString("EnterTick", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			EnergyManager.InitEnegy();
			LastEnterTime = DateTime.Now;

			if (QualityManager.CurrentQuality == Quality.Low)
			{
				IsMusicOn = false;
				IsSFXOn = false;
			}

			PlayerPrefs.Save ();
		}
	}
	#endregion
	
	#region NextLevelIdx
	public static int NextLevelIdx
	{
		get 
		{
			int idx = PlayerPrefs.GetInt ("NextLevelIdx", 0);
			// At MaxLevelNum the index stays where it is. Otherwise, with more than one star and
			// an unlocked next level, it advances and saves one step per read; for example, index
			// 3 with 2 stars returns and stores 4.
			if (idx == GameData.MaxLevelNum)
			{
				return idx;
			}
			if (GetLevelStar(idx) > 1 && !IsLevelLocked(idx + 1))
			{
				NextLevelIdx = idx + 1;
				return idx + 1;
			}
			else
			{
				return idx;
			}
		}
		set
		{
			PlayerPrefs.SetInt("NextLevelIdx", value);
		}
	}
	#endregion

	#region StartProp

	public static int GetStartProp(PropType pt)
	{
		return EncryptedPlayerPrefs.GetInt("start_" + pt, 0);
	}

	public static void AddStartProp(PropType pt, int add = 1)
	{
		string key = "start_" + pt;
		int old = GetStartProp(pt);
		EncryptedPlayerPrefs.SetInt(key, old + add);
	}

	public static void DecStartProp(PropType pt)
	{
		string key = "start_" + pt;
		int old = GetStartProp(pt);
		EncryptedPlayerPrefs.SetInt(key, old - 1);
	}
	#endregion

	#region Purchase
	public static bool HasBuySale
	{
		get
		{
			return PlayerPrefs.GetInt("HasBuySale", 0) == 1;
		}

		set
		{
			// These purchase setters store 1 whatever value is assigned, so the flags can be set
			// but not cleared.
			PlayerPrefs.SetInt("HasBuySale", 1);
		}
	}

	public static bool HasBuyDouble
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt("HasBuyDouble", 0) == 1;
		}

		set
		{
			EncryptedPlayerPrefs.SetInt("HasBuyDouble", 1);
		}
	}

	public static bool HasHitMoreGame
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt("HasHitMoreGame", 0) == 1;
		}

		set
		{
			EncryptedPlayerPrefs.SetInt("HasHitMoreGame", 1);
		}
	}

	public static DateTime LastEnterTime
	{
		get
		{
			// A missing value is seeded with now, so the first read returns the current time. It
			// is written and parsed in the invariant culture's format.
			if (string.IsNullOrEmpty(EncryptedPlayerPrefs.GetString("LastEnterTime", string.Empty)))
			{
				LastEnterTime = DateTime.Now;
			}
			return DateTime.Parse(EncryptedPlayerPrefs.GetString("LastEnterTime", string.Empty), System.Globalization.CultureInfo.InvariantCulture);
		}
		set
		{
			EncryptedPlayerPrefs.SetString("LastEnterTime", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	public static int TurnTablePrice
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt("TurnTablePrice", 0);
		}
		set
		{
			MyDebug.Assert(value >= 0);
			EncryptedPlayerPrefs.SetInt("TurnTablePrice", value);
		}
	}

	#endregion

	#region Coin Level
	public static DateTime GetCoinLvCanPlayTime(int lv)
	{
		string key = "coinlv" + lv;
		string timeString = EncryptedPlayerPrefs.GetString(key, string.Empty);
		if (string.IsNullOrEmpty(timeString))
		{
			return DateTime.MinValue;
		}
		return DateTime.Parse(timeString);
	}

	static int GetCoinLvCD(int lv)
	{
		for (int i = 0; i < coinLv.Length; i++)
		{
			// Matches lv against each coin level minus one, so level 18 is lv 17 and waits 8
			// hours. An unmatched lv logs an error and uses 6 hours.
			if(coinLv[i] - 1 == lv)
			{
				return coinLvCD[i];
			}
		}
		Debug.LogError("GetCoinLvCD");
		return 6;
	}

	public static void SetCoinLvCanPlayTime(int lv)
	{
		string key = "coinlv" + lv;
		DateTime time = DateTime.Now;
		// Stores the current time plus the cooldown hours as the earliest time the coin level can
		// be played again.
		time = time.AddHours(GetCoinLvCD(lv));
		EncryptedPlayerPrefs.SetString(key, time.ToString());
	}
	#endregion

	#region Rate
	public static bool HasShowRate()
	{
		return PlayerPrefs.GetInt("HasShowRate", 0) == 1;
	}

	public static void Rate()
	{
		PlayerPrefs.SetInt("HasShowRate", 1);
	}
	#endregion

	#region First Coin
	public static bool HasShowCoinTut()
	{
		return PlayerPrefs.GetInt("HasShowCoinTut", 0) == 1;
	}

	public static void ShowCoinTut()
	{
		PlayerPrefs.SetInt("HasShowCoinTut", 1);
	}
	#endregion

	#region First Knockout
	public static bool HasShowKnockoutTut()
	{
		return PlayerPrefs.GetInt("HasShowKnockoutTut", 0) == 1;
	}

	public static void ShowKnockoutTut()
	{
		PlayerPrefs.SetInt("HasShowKnockoutTut", 1);
	}
	#endregion

	#region HasBuyEnergy
	public static bool HasBuyEnergy
	{
		get
		{
			// The getter always reports true, and the setter only reads a key and stores nothing.
			return true;
		}
		
		set
		{
			PlayerPrefs.GetInt("BuyEnergyTime", 1);
		}
	}
	#endregion
}

public class PlayerTutorialData
{
	public static PlayerTutorialState TutorialState
	{
		get
		{
			return (PlayerTutorialState)PlayerPrefs.GetInt("PlayerTutorialState", 0);
		}
		private set
		{
			PlayerPrefs.SetInt("PlayerTutorialState", (int)value);
		}
	}

	public static void FinishedCurrentTutorial()
	{		
		if (TutorialState != PlayerTutorialState.Finished)
		{
			MyDebug.Log(TutorialState.ToString() + " finished!");
			// Moves the saved state to the next enum value, and calls do nothing once it is
			// Finished. The analytics call receives the new state's int value plus one.
			TutorialState += 1;

			FlurryManager.TutorialPass((int)TutorialState + 1);
		}
	}

	public  static bool HasFinishedTutorial()
	{
		return TutorialState == PlayerTutorialState.Finished;
	}
}
