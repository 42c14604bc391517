/*
 * Spawns the race cars and tracks their running order. In the parallel arrays, slots 0 to 4 hold
 * AI cars and slot 5 holds the player. Start loads the player car; outside timing mode it also
 * loads the AI cars and starts a ranking pass every half second. Other code queries ranks, nearby
 * cars and the player's prop or lap through these arrays. GetRidLastCar removes the last-placed
 * car and empties its slot until one car remains. Emptied slots are null, so lookups skip them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CarsManager : MonoBehaviour {

    public static CarsManager Instance { get; private set; }

    public Vector3[] startPosition;
	public Vector3 startEulerAngle;
	
	private Transform myTransform;

    /// <summary>
    /// Indexed in step with tools and ranks; slot 5 holds the player's car.
    /// </summary>
    public GameObject[] carsGameObject;
    private CarTools[] tools;
    /// <summary>
    /// Race position per slot, with 1 for the leader. CheckCarsRank writes -1 for empty slots and
    /// finished cars.
    /// </summary>
    public int[] ranks;

    private int numOfAI;

    /// <summary>
    /// 小于原始数量（6）表示有淘汰的汽车
    /// </summary>
    public int carsNumber;

    public enum DebugType
    {
        NULL,
        AI,
        Player,
        OnlyPlayer
    }

    public DebugType debugType;

    private Transform[] startTrans;

    #region Instance Functions

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("Too many CarsManager!");
        }

        myTransform = transform;
        // Sized for five AI cars plus the player.
        ranks = new int[6];
        carsGameObject = new GameObject[6];
        tools = new CarTools[6];
    }

    void Start()
    {
        // Must be set before the Load calls below, because they read the start transforms from it.
        startTrans = StartPos.Instance.GetCurrentPath();

        // Car
        LoadPlayerCar();
        if (GameData.Instance.GetGameType() != GameType.Timing)
        {
            LoadAICar();
            // Ranks refresh every 0.5 s. GetRidLastCar cancels this when the race ends.
            InvokeRepeating("CheckCarsRank", 0f, 0.5f);
        }
    }

    public GameObject GetCarByIdx(int idx)
    {
        return carsGameObject[idx];
    }

    public GameObject GetUserCar()
    {
        return carsGameObject[5];
    }

    public GameObject GetFirstCar()
    {
        // Ranks are refreshed first so the leader reflects current positions, not the last
        // periodic pass.
        CheckCarsRank();
        return GetGameObjectByRank(1);
    }

    public GameObject GetGameObjectByRank(int rk)
    {
        for (int i = 0; i < ranks.Length; i++)
        {
            if (ranks[i] == rk)
            {
                return carsGameObject[i];
            }
        }
        // Returns null when no slot holds that rank, for example before any ranking pass.
        return null;
    }

    public int GetRank(GameObject obj)
    {
        for (int i = 0; i < carsGameObject.Length; i++)
        {
            if (carsGameObject[i] == obj)
            {
                return ranks[i];
            }
        }
        return -1;
    }

    public GameObject GetFrontCar(GameObject obj)
    {
        CheckCarsRank();

        int r = GetRank(obj);
        // Neither the leader nor an unranked car (rank -1) has a car in front.
        if (r == 1 || r < 0)
        {
            return null;
        }

        return GetGameObjectByRank(r - 1);
    }

    public GameObject[] GetFrontAllCars(GameObject obj)
    {
        CheckCarsRank();

        int r = GetRank(obj);
        if (r == 1 || r < 0)
        {
            return null;
        }

        // Cars that have finished hold no rank, so the array is cut to the cars ranked below r.
        // Example: r = 4 returns the cars ranked 1, 2 and 3.
        GameObject[] cars = new GameObject[r - 1];
        int j = 0;
        for (int i = 0; i < ranks.Length; i++)
        {
            if (ranks[i] > 0 && ranks[i] < r)
            {
                cars[j++] = carsGameObject[i];
            }
        }
        Array.Resize(ref cars, j);

        return cars;
    }

    /// <summary>
    /// distSq is a squared radius, compared with sqrMagnitude so no square root is needed.
    /// GetAroundCars' default of 400 means 20 units. Empty slots and the car itself are skipped.
    /// </summary>
    public bool IsCarsAround(GameObject gameObj, float distSq)
    {
        Vector3 posUser = gameObj.transform.position;
        for (int i = 0; i < carsGameObject.Length; i++)
        {
            if (carsGameObject[i] == null || carsGameObject[i] == gameObj)
            {
                continue;
            }
            Vector3 aroundPos = carsGameObject[i].transform.position;
            if ((aroundPos - posUser).sqrMagnitude < distSq)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsActiveCarsAround(GameObject gameObj, float distSq)
    {
        Vector3 posUser = gameObj.transform.position;
        for (int i = 0; i < carsGameObject.Length; i++)
        {
            if (carsGameObject[i] == null || carsGameObject[i] == gameObj)
            {
                continue;
            }
            Vector3 aroundPos = carsGameObject[i].transform.position;
            if ((aroundPos - posUser).sqrMagnitude < distSq)
            {
                // A dead car in range is passed over; the next cars in range are checked.
                if (!tools[i].isDead)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Collects matches into a full-size buffer, then copies only the filled part. Returns null
    /// rather than an empty array when no car is in range.
    /// </summary>
    public GameObject[] GetAroundCars(GameObject obj, float distSq = 400)
    {
        int count = 0;
        GameObject[] cars = new GameObject[carsGameObject.Length];
        Vector3 posUser = obj.transform.position;
        for (int i = 0; i < carsGameObject.Length; i++)
        {
            if (carsGameObject[i] == null || carsGameObject[i] == obj)
            {
                continue;
            }
            Vector3 aroundPos = carsGameObject[i].transform.position;
            if ((aroundPos - posUser).sqrMagnitude < distSq)
            {
                cars[count++] = carsGameObject[i];
            }
        }

        if (count == 0)
        {
            return null;
        }

        GameObject[] newcars = new GameObject[count];
        Array.Copy(cars, newcars, count);
        return newcars;
    }

    public void GetPlayerPropData(out PropType type, out int num)
    {
        // After the player is knocked out, tools[5] is null, so callers get PropType.NULL and 0.
        if (tools[5])
        {
            tools[5].GetPropType(out type, out num);
        }
        else
        {
            type = PropType.NULL;
            num = 0;
        }
    }

    /// <summary>
    /// O(n * n)  可以理解是插入排序
    /// 排序 rank
    /// </summary> 
    public void CheckCarsRank()
    {
        // Ranks are handed out by repeated selection. Finished cars are counted first. Then each
        // pass gives the next number to the best unranked, unfinished car according to IsBefore.
        // Example: with 4 cars and 1 finished, ranks 2, 3 and 4 are assigned and the finished car
        // keeps -1.
        if (carsNumber <= 1)
        {
            return;
        }

        // reset ranks
        for (int i = 0; i < 6; i++)
        {
            ranks[i] = -1;
        }

        int numOfFinished = 0;
        for (int i = 0; i < 6; i++)
        {
            if (carsGameObject[i] != null && tools[i].finished)
            {
                numOfFinished++;
            }
        }

        for (; numOfFinished < carsNumber; numOfFinished++)
        {
            int j = -1;
            for (int i = 0; i < 6; i++)
            {
                if (carsGameObject[i] == null)
                {
                    continue;
                }
                if (tools[i].finished || ranks[i] != -1)
                {
                    continue;
                }
                // Slots are scanned in ascending order and IsBefore returns false on a full tie,
                // so the lower slot index wins ties.
                if (j == -1 || IsBefore(i, j))
                {
                    j = i;
                }
            }
            ranks[j] = numOfFinished + 1;
        }
    }

    /// <summary>
    /// Compares lap first, then the waypoint index curIdx, then the smaller squared distance to the
    /// next target. Example: two cars on lap 2 at curIdx 7 are ordered by which is closer.
    /// </summary>
    private bool IsBefore(int j, int max)
    {
        if (tools[j].round > tools[max].round)
        {
            return true;
        }
        if (tools[j].round < tools[max].round)
        {
            return false;
        }

        if (tools[j].curIdx > tools[max].curIdx)
        {
            return true;
        }
        if (tools[j].curIdx < tools[max].curIdx)
        {
            return false;
        }

        if (tools[j].distToTargetSqr < tools[max].distToTargetSqr)
        {
            return true;
        }
        if (tools[j].distToTargetSqr > tools[max].distToTargetSqr)
        {
            return false;
        }

        return false;
    }
    public int GetPlayerRank()
    {
        // Returns -1 once the player is knocked out or has finished, the same value ranks uses for
        // unranked slots.
        if (tools[5] == null || tools[5].finished)
        {
            return -1;
        }
        return ranks[5];
    }

    public int GetPlayerLap()
    {
        // Defaults to lap 1 when the player's tools are gone.
        if (tools[5] != null)
        {
            return tools[5].round;
        }
        else
        {
            return 1;
        }

    }
    // return true end
    public bool GetRidLastCar(out GameObject go)
    {
        bool isPlayer = false;

        go = null;
        // After the refresh, the car whose rank equals carsNumber is in last place. It is knocked
        // out and its slot emptied, which lowers carsNumber by one.
        CheckCarsRank();

        for (int i = 0; i < 6; i++)
        {
            if (ranks[i] == carsNumber)
            {
                go = carsGameObject[i];
                if (i == 5)
                {
                    isPlayer = true;
                }

                tools[i].Knockout();
                UnRegisterCar(i);

                break;
            }
        }
        if (isPlayer)
        {
            MyDebug.Log("[Knock Out] Player!");
        }

        // When only one car is left, every remaining car is marked finished. CancelInvoke stops
        // the periodic CheckCarsRank along with any other pending Invoke on this component. True
        // is returned only in this case.
        bool end = false;
        // end game
        if (carsNumber == 1)
        {
            end = true;
            for (int i = 0; i < 6; i++)
            {
                if (tools[i])
                {
                    tools[i].Finished();
                }
            }
            CancelInvoke();
        }
        return end;
    }

    #endregion Instance Functions

    public void LoadPlayerCar()
    {
    	GameObject car = LoadCar(PlayerData.Car);
		carsGameObject[5] = car;
		tools[5] = car.GetComponent<CarTools>();
		CarSetUp carSetUp = car.GetComponent<CarSetUp>();
		
		Transform carTransform = car.transform;
		carTransform.parent = myTransform;
        // The player takes the last start transform: GetCarNums 6 gives idx 5, while AI car i uses
        // startTrans[i].
        int idx = GameData.Instance.GetCarNums() - 1;

        // Raised by the car's distOverGround above the start point; AI cars are placed without
        // this offset.
        carTransform.position = startTrans[idx].position +
            new Vector3(0f, carSetUp.distOverGround ,0f);
        carTransform.eulerAngles = startTrans[idx].eulerAngles;

        GameObject character = LoadCharacter(PlayerData.character);
        GameObject rogdoll = LoadRogdoll(PlayerData.character);

        carSetUp.AddDriver(character);
        carSetUp.AddRogdoll(rogdoll);
        // AI cars instead pass their per-level car level and false.
        carSetUp.InitCar(0, true);
        tools[5].characterName = PlayerData.character;
        tools[5].carName = PlayerData.Car;
    }

    public void UseStartProp(PropType type)
    {
        tools[5].propsController.UseProp(type);
    }

    public void LoadAICar()
    {
        int[] aiCars = GameData.Instance.GetCurrentAICars();
        int[] aiCharacter = GameData.Instance.GetCurrentCharacters();

        numOfAI = aiCars.Length;
        // The player counts as one of the cars, so 5 AI cars give carsNumber 6.
        carsNumber = numOfAI + 1;

        for (int i = 0; i < aiCars.Length; i++)
        {
            GameObject car = LoadCar((CarName)aiCars[i]);
            carsGameObject[i] = car;
            tools[i] = car.GetComponent<CarTools>();
            car.name = "AI_" + (i + 1);
            CarSetUp carSetUp = car.GetComponent<CarSetUp>();

            Transform carTransform = car.transform;
            carTransform.parent = myTransform;
            carTransform.position = startTrans[i].position;
            carTransform.eulerAngles = startTrans[i].eulerAngles;

            GameObject character = LoadCharacter((CharacterName)aiCharacter[i]);
            GameObject rogdoll = LoadRogdoll((CharacterName)aiCharacter[i]);

            carSetUp.AddDriver(character);
            carSetUp.AddRogdoll(rogdoll);
            // Each AI car's level comes from the selected level's data, indexed by the same slot
            // number.
            int lv = GameData.Instance.levelDatas[GlobalData.SelectedLevel].carsLevel[i];
            carSetUp.InitCar(lv, false);

            tools[i].characterName = (CharacterName)aiCharacter[i];
            tools[i].carName = (CarName)aiCars[i];
        }
    }

	public static GameObject LoadCar(CarName c)
	{
        string path = GameData.GetCarResourceName(c);
		UnityEngine.Object carAsset = Resources.Load(path);
		if (carAsset == null)
		{
			Debug.LogError("Car resource not found!");
		}
		return Instantiate(carAsset) as GameObject;
	}

	public GameObject LoadCharacter(CharacterName cn)
	{
		string path = GameData.GetCharResourceName(cn);
		UnityEngine.Object charAsset = Resources.Load(path);
		if (charAsset == null)
		{
			Debug.LogError("charAsset resource not found!");
		}
		return Instantiate(charAsset) as GameObject;
	}

    public GameObject LoadRogdoll(CharacterName cn)
    {
        string path = GameData.GetRogdollResourceName(cn);
        // Returns the loaded prefab itself; unlike LoadCar and LoadCharacter, no instance is
        // created here.
        return Resources.Load(path) as GameObject;
    }

    private void UnRegisterCar(int idx)
    {
        // Only AI removals lower numOfAI. Every removal lowers carsNumber, which shrinks the range
        // of ranks CheckCarsRank assigns.
        if (idx != 5)
        {
            numOfAI--;
        }
        carsNumber--;
        carsGameObject[idx] = null;
        tools[idx] = null;
    }

    public void ResetCar(GameObject go)
    {
        StartCoroutine(Relive(go));
    }

    /// <summary>
    /// Keeps the car on the stealth layer with a transparent look for 2 s, then restores its
    /// material and default layer. The local tools hides the field of the same name.
    /// </summary>
    IEnumerator Relive(GameObject go)
    {
        CarTools tools = go.GetComponent<CarTools>();

        tools.SetLayer(CarTools.LAYER_STEALTH);
        tools.SetTransparent();
        yield return new WaitForSeconds(2.0f);
        
        tools.ResetMat();
        tools.SetDefaultLayer();
    }

}
