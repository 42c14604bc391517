/*
 * Singleton store of game configuration tables that survives scene loads, with lookups for levels,
 * cars, characters, props and colours. Most level getters index levelDatas by
 * GlobalData.SelectedLevel, so that static must be set before a race reads its game type, laps,
 * cars or scene. Car and character lookups cast enum values to int as array indices, so table rows
 * must sit in enum order. Upgrade stats combine base rows from carInitData with per-level rows
 * from carLevelupData. Prop rolls walk the cumulative probabilities in propData.
 */
using UnityEngine;
using System;

public class GameData : Singleton<GameData> 
{
	public static int MaxLevelNum = 59;

	public PropData[] propData;
	public CarInitData[] carInitData;
	public DropData[] dropData;
	public CharacterData[] characterData;
	public CarLevelupData[] carLevelupData;

	#region OverViewData
	public LevelData[] levelDatas;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// Seeds Unity's random generator with the millisecond part of the current time, a value
		// from 0 to 999.
		UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
	}

	public LevelData GetLevelData(int idx){
		MyDebug.Assert(idx < levelDatas.Length, "GetLevelData index error!");
		return levelDatas[idx];
	}

	public int GetLevelNum()
	{
		return levelDatas.Length;
	}

	public int GetLevelScene(int lv)
	{
		// On screens 320 pixels wide or narrower, scenes 4 to 9 fold onto scenes 1 to 3 in pairs;
		// for example, scene 7 becomes 2. Every other scene value passes through unchanged.
		if (Screen.width <= 320)
		{
			switch (levelDatas[lv].scene)
			{
				case 4:
				case 5:
					return 1;
				case 6:
				case 7:
					return 2;
				case 8:
				case 9:
					return 3;
			}
		}
		return levelDatas[lv].scene;
	}

	public int GetLevelNeedStars(int lv)
	{
		return levelDatas[lv].star;
	}
	#endregion

	#region GameLevelData
	public GameType GetGameType()
	{
		int level = GlobalData.SelectedLevel;
		// Logging does not stop the lookup, so the indexing below still throws
		// IndexOutOfRangeException.
		if (level >= levelDatas.Length)
		{
		   Debug.LogError("Level too big");
		}
		
		return levelDatas[level].gameType;
	}

	public int GetCarNums()
	{
		int level = GlobalData.SelectedLevel;
		if (level >= levelDatas.Length)
		{
		   Debug.LogError("Level too big");
		}
		
		// Adds one to the number of AI car entries to count the player's car; for example, three
		// entries give 4.
		return levelDatas[level].cars.Length + 1;
	}

	public int GetLaps()
	{
		int level = GlobalData.SelectedLevel;
		if (level >= levelDatas.Length)
		{
		   Debug.LogError("Level too big");
		}
		
		return levelDatas[level].lap;
	}

	public int[] GetCurrentAICars()
	{
		int level = GlobalData.SelectedLevel;
		if (level >= levelDatas.Length)
		{
		   Debug.LogError("Level too big");
		}
		
		return levelDatas[level].cars;
	}

	public int[] GetCurrentCharacters()
	{
		int level = GlobalData.SelectedLevel;
		if (level >= levelDatas.Length)
		{
		   Debug.LogError("Level too big");
		}
		
		return levelDatas[level].characters;
	}
	
	public int GetCurrentPath()
	{
		int level = GlobalData.SelectedLevel;
		if (level >= levelDatas.Length)
		{
		   Debug.LogError("Level too big");
		}
		return levelDatas[level].path;
	}
	
	public int GetCurrentScene()
	{
		int level = GlobalData.SelectedLevel;
		if (level >= levelDatas.Length)
		{
		   Debug.LogError("Level too big");
		}
		return levelDatas[level].scene;
	}

	public int GetLevelReward(int starNum)
	{
		// Maps 1, 2 or 3 stars to reward1, reward2 or reward3 of the selected level. Any other
		// count, including 0, yields 0.
		if(starNum == 1)
			return levelDatas[GlobalData.SelectedLevel].reward1;
		else if(starNum == 2)
			return levelDatas[GlobalData.SelectedLevel].reward2;
		else if(starNum == 3)
			return levelDatas[GlobalData.SelectedLevel].reward3;

		return 0;
	}
	#endregion

	#region
	/// <summary>
	/// These name tables are indexed by (int)CarName and (int)CharacterName, so their order must
	/// match those enums.
	/// </summary>
	private static string[] carResourceName = new string[]{"car01", "car02","car03","car04","car05","car06"};
	private static string[] charResourceName = new string[]{"boy", "racegirl","princess","cowboy","blacksister","business"};

	public string GetCarName(CarName car)
	{
		// Asserts that the row at the enum's index describes that car, which catches a carInitData
		// table that is out of enum order.
		MyDebug.Assert(car == carInitData[(int)car].carName);
		return carInitData[(int)car].name;
	}

	/// <summary>
	/// Colour options as RGB values divided by 255 into the range 0 to 1. GetCarColors overwrites
	/// slot 0 with a car's default colour.
	/// </summary>
	private static Vector3[] CarColors = {new Vector3(0,0,255) / 255f,
		new Vector3(255,23,23) / 255f,
		new Vector3(255,27,194) / 255f,
		new Vector3(255,213,27) / 255f,
		new Vector3(124,32,249) / 255f,
		new Vector3(0,219,81) / 255f,
		new Vector3(255,149,27) / 255f
	};

    public static Vector3[] CarDefaultColors = {new Vector3(11,112,255) / 255f,
		new Vector3(255,155,0) / 255f,
		new Vector3(36,36,36) / 255f,
		new Vector3(240,55,168) / 255f,
		new Vector3(162,0,255) / 255f,
		new Vector3(255,23,23) / 255f
	};
		
	public static Vector3[] GetCarColors(CarName car)
	{
		// Writes the car's default colour into shared slot 0 of the static array and returns that
		// same array. Slot 0 therefore holds the last requested car's default until the next call.
		CarColors[0] = CarDefaultColors[(int)car];
		return CarColors;
	}
	
	public static Color GetCarColor(CarName car, int index){
		MyDebug.Assert(index >= 0 && index < CarColors.Length);
		
		Vector3 color;
		// Index 0 reads the default table directly rather than CarColors[0], so the result does
		// not depend on an earlier GetCarColors call.
		if(index == 0){
			color = CarDefaultColors[(int)car];
		}else{
			color = CarColors[index];
		}
		return new Color(color.x, color.y, color.z, 1f);
	}


	/// <summary>
	/// Indexed by drop id: entry 0 is empty, 1 to 6 are car sprites and 7 onward are character
	/// gifts, which is why character lookups add 7.
	/// </summary>
	private static string[] dropSpriteName = new string[]{
		string.Empty, 
		"car01",
		"car02",
		"car03",
		"car04",
		"car05",
		"car06",
		"screw",
		"flower",
		"crown",
		"cowboy",
		"guitar",
		"truncheon"
	};

	public static string GetDropSpriteName(int dropIndex)
	{
		return dropSpriteName[dropIndex];
	}

	private static string[] propIconName = new string[]{
		string.Empty, //NULL
		"speedUp", //SpeedUpItem,
		"vSpeedUp", //VSpeedUpItem,
		"ufo", //UfoItem,
		"light", //LightItem,
		"seekMissile", // SeekMissileItem,
		"sheild", // ShieldItem,
		"missile", //MissileItem,
		"charm", //CharmItem,
		"invisible",//InvisibleItem,
		"boom", // BoomItem,
		"ink", //InkBombItem,
		"balloon", // BalloonItem,
		"banana", //BananaItem,
		"roadBlock",// RoadBlockItem,
		"robber", //RobberItem,
	};
	
	public static string GetCarResourceName(CarName name)
	{
		return "Cars/" + carResourceName[(int)name];
	}

	public static string GetCharResourceName(CharacterName cn)
	{
		return "Characters/" + charResourceName[(int)cn];
	}

	public static string GetCharUIResourceName(CharacterName cn)
	{
		return "Characters/" + charResourceName[(int)cn] + "_UI";
	}

	public static string GetRogdollResourceName(CharacterName cn)
	{
		return "Characters/" + charResourceName[(int)cn] + "_ragdoll";
	}

	public int GetCarPriceCoin(CarName carName)
	{
		return carInitData[(int)carName].gold;
	}

	public int GetCarPriceGem(CarName carName)
	{
		return carInitData[(int)carName].gem;
	}

	public int GetCharacterCoin(CharacterName cn)
	{
		return characterData[(int)cn].price;
	}

	public int GetCharacterGift(CharacterName cn)
	{
		return characterData[(int)cn].gift;
	}

	public string GetCharacterGiftName(CharacterName cn)
	{
		// Character gifts start at drop id 7, so character enum value 0 maps to the sprite at
		// index 7.
		return dropSpriteName[(int)cn+7];
	}

	public int GetCharacterGiftNum(CharacterName cn)
	{
		return characterData[(int)cn].number;
	}

	public PropType GetCharacterProp(CharacterName cn)
	{
		return (PropType)Instance.characterData[(int)cn].item;
	}

	public static string GetPropSpriteName(PropType prop)
	{
		int id = (int)prop;
		// Prop ids past the end of the icon table fall back to index 1, the first real icon,
		// rather than the empty entry 0.
		if(id < propIconName.Length)
			return propIconName[id];

		return propIconName[1];
	}

	public PropType GetProp()
	{
		// Timing and speed races hand out a speed boost without rolling.
		if (GlobalData.gameType == GameType.Timing || GlobalData.gameType == GameType.RacingSpeed)
		{
			return PropType.SpeedUpItem;
		}

		// Picks the first prop whose cumulative probabilitySum reaches a uniform roll between 0
		// and 1. For example, sums of 0.3, 0.7 and 1.0 with a roll of 0.5 pick the second entry.
		// If every sum is below the roll, no prop is given.
		float rand = UnityEngine.Random.value;
		for (int i = 0; i < propData.Length; i++)
		{
			if (propData[i].probabilitySum >= rand)
				return (PropType)propData[i].id;
		}
		return PropType.NULL;
	}

	string GetSceneTextureName(int lv)
	{
		// Maps the screen-adjusted scene to a map texture name: scenes 1 and 2 give "1", 3 gives
		// "2", and the pairs 4–5, 6–7 and 8–9 give "3" to "5". Unknown scenes fall back to "1".
		switch (GetLevelScene(lv))
		{
		case 1:
		case 2:
			return "1";
		case 3:
			return "2";
		case 4:
		case 5:
			return "3";
		case 6:
		case 7:
			return "4";
		case 8:
		case 9:
			return "5";
		default:
			return "1";
		}
	}

	public Texture GetSceneTexture(int lv)
	{
		return Resources.Load("UI/Map/" + GetSceneTextureName(lv)) as Texture;
	}

	public int GetCarItemGold(CarName cn, CarUpadeteType type, int lv)
	{
		// Chooses the price array for the upgrade type and indexes it by lv directly, whereas
		// GetCarLvData uses lv minus one.
		if(type == CarUpadeteType.Acceleration)
		{
			return Instance.carLevelupData[(int)cn].aPrice[lv];
		}
		else if(type == CarUpadeteType.MaxSpeed)
		{
			return Instance.carLevelupData[(int)cn].sPrice[lv];
		}
		else if(type == CarUpadeteType.Handling)
		{
			return Instance.carLevelupData[(int)cn].cPrice[lv];
		}
		else if(type == CarUpadeteType.N2o)
		{
			return Instance.carLevelupData[(int)cn].nPrice[lv];
		}
		else if(type == CarUpadeteType.Weight)
		{
			return Instance.carLevelupData[(int)cn].wPrice[lv];
		}
		else{
			// An unknown upgrade type logs an error and costs 0.
			Debug.LogError("GetCarItemGold Error!!!");
		}
		return 0;
	}


	public int GetCarPartNum(CarName cn, int lv)
	{
		return Instance.carLevelupData[(int)cn].specItemNum[lv];
	}
	
	public int GetCommonPartNum(CarName cn, int lv)
	{
		return Instance.carLevelupData[(int)cn].comItemNum[lv];
	}
	
	public float GetCarLvData(CarName cn, CarUpadeteType type, int lv)
	{
		switch (type)
		{
		case CarUpadeteType.Acceleration:
		{
			// Upgrades subtract from base acceleration: level 0 returns the base, and level n
			// subtracts entry n-1 of the upgrade table.
			float baseAcceleration = Instance.carInitData[(int)cn].acceleration;
			float reduction = 0;
			if (lv > 0)
			{
				reduction = Instance.carLevelupData[(int)cn].acceleration[lv -1];
			}
			return baseAcceleration - reduction;
		}
		case CarUpadeteType.Handling:
		{
			// Handling, N2O and weight tables store absolute values, so level n returns entry n-1
			// outright rather than adding it to the base.
			if (lv > 0)
			{
				return Instance.carLevelupData[(int)cn].controllability[lv -1];
			}
			else
			{
				return Instance.carInitData[(int)cn].controllability;
			}
		}
		case CarUpadeteType.MaxSpeed:
		{
			// Level 0 is minSpeed; higher levels read a percentage and lerp from minSpeed toward
			// maxSpeed. For example, min 100, max 200 and an entry of 40 give 140.
			if(lv == 0){
				return Instance.carInitData[(int)cn].minSpeed;
			}
			float percent = Instance.carLevelupData[(int)cn].speed[lv -1];
			float maxs = Instance.carInitData[(int)cn].maxSpeed;
			float mins = Instance.carInitData[(int)cn].minSpeed;
			return Mathf.Lerp(mins, maxs, percent * 0.01f);
		}
		case CarUpadeteType.N2o:
		{
			if(lv == 0){
				return Instance.carInitData[(int)cn].N2oSpeed;
			}
			
			return Instance.carLevelupData[(int)cn].n2oSpeed[lv -1];
		}
		case CarUpadeteType.Weight:
		{
			if(lv == 0){
				return Instance.carInitData[(int)cn].weight;
			}
			
			return Instance.carLevelupData[(int)cn].weight[lv -1];
		}
		default:
			return 0;
		}
	}
	#endregion
	
}
