/*
 * Runs one race scene as a singleton. On start it loads the lap count and game type. Levels 0 and
 * 1 first open a tutorial dialog; every other level goes straight to GamePrepare, which opens the
 * race UI and runs the ReadyGo countdown coroutine. After the countdown it stamps the start time,
 * tells every car to go and, in knockout mode, removes the last car on a timer. Several steps
 * pause play by setting Time.timeScale to 0 and rely on a later call such as DialogOver,
 * OnStartPropSelect or Resume to set it back to 1. Finish order and per-rank results live in
 * six-slot arrays that RewardCalcManager reads through GetRecord.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to wake; a second instance only logs an error and leaves this
	/// pointing at the first.
	/// </summary>
	public static GameManager Instance {
		get;
		private set;
	}

	private float racingStartTime;
	public int TotalLaps {
		get;
		private set;
	}
	public GameType gameType {
		get;
		private set;
	}
	//record the rank of game, 
	private int[] playerRankID;
	private float[] playerFinishTime;
	private RacingResultData[] result;
	
	public bool startRacing = false;
	public bool finishRacing = false;
	public RewardCalcManager rewardCalc = null;
	private GameUIWin gameUI;
	
	void Awake () {
		if(Instance == null) {
			Instance = this;
		}
		else
			Debug.LogError("Too many GameManager!");
		
		// Keeps the screen awake for the race; OnDisable restores the system setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		rewardCalc = new RewardCalcManager();
		FlurryManager.PlayLevel(GlobalData.SelectedLevel);
	}
	
	// Use this for initialization
	void Start () {
		// On Low quality devices, unused assets are unloaded and a collection is forced before the
		// race UI is built.
		if(QualityManager.CurrentQuality == Quality.Low)
		{
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		
		InitData();
		AudioManager.Instance.LevelLoaded();
		Invoke("CarReady", 0.05f);
		MyDebug.Log("GameManager: Start()");
		// Levels 0 and 1 show a tutorial dialog and leave GamePrepare to TutorialGo; all other
		// levels start the countdown immediately.
		if(GlobalData.SelectedLevel == 0)
		{
			GlobalData.tutorialType = TutorialType.Move;
			TutorialData.InitData();
			UIManager.Instance.ShowDialog();
			GlobalData.IsInTutorial = true;
		}
		else if(GlobalData.SelectedLevel == 1)
		{
			GlobalData.tutorialType = TutorialType.StartProp;
			TutorialData.InitData();
			UIManager.Instance.ShowDialog();
			GlobalData.IsInTutorial = true;
		}
		else
		{
			GamePrepare();
			GlobalData.IsInTutorial = false;
		}
	}

	/// <summary>
	/// Boss levels are a fixed set of selected-level indices, every twelfth starting at 11.
	/// </summary>
	public bool IsBossLv()
	{
		switch(GlobalData.SelectedLevel)
		{
		case 11:
		case 23:
		case 35:
		case 47:
		case 59:
			return true;
		default:
			return false;
		}
	}

	public void TutorialGo()
	{
		GamePrepare();
		// Only level 0 schedules a second dialog six seconds later, which freezes time through
		// CallDialog until DialogOver sets it back to 1.
		if(GlobalData.SelectedLevel == 0)
		{
			Invoke("CallDialog", 6.0f);
		}
	}
	
	public void CallDialog()
	{
		MyDebug.Log("CallDialog");
		UIManager.Instance.ShowDialog();
		Time.timeScale = 0.0f;
	}

	public void DialogOver()
	{
		Time.timeScale = 1.0f;
		GlobalData.IsInTutorial = false;
	}

	public void InitData()
	{
		TotalLaps = GameData.Instance.GetLaps();
		gameType = GameData.Instance.GetGameType();
		GlobalData.gameType = gameType;
	}
	
	public void InitUI()
	{
		//ui
		UIManager.Instance.JumpToNextWin(WindowName.GameUI);
		// gameUI stays null until this runs, so the message and show/hide methods below need
		// GamePrepare to have run first.
		gameUI = UIManager.Instance.GetWindow(WindowName.GameUI) as GameUIWin;
		gameUI.InitData();
	}
	
	public void ShowMessage(string msg, float time = 3.0f)
	{
		gameUI.gameInfo.ShowGameInfo(msg, time);	
	}
	
	public void ShowCoin(int coinNum)
	{
		gameUI.SetCoins(coinNum);	
	}
	
	public void ShowUserAttackMessage(PropType prop, GameObject[] to)
	{
		// An empty target list shows nothing; otherwise each target's character name is read from
		// its CarTools component.
		if(to.Length < 1)
			return;
		CharacterName[] targets = new CharacterName[to.Length];
		for(int i = 0; i < targets.Length; i++)
		{
			targets[i] = to[i].GetComponent<CarTools>().characterName;
		}
		gameUI.showPropAttack.ShowUserAttackMessage(prop, targets);
	}
	
	public void ShowUnderAttackMessage(GameObject go, PropType prop)
	{
		CharacterName from = go.GetComponent<CarTools>().characterName;
		gameUI.showPropAttack.ShowUnderAttackMessage(from, prop);	
	}
	
	public void BoomrangMessage(PropType prop)
	{
		MyDebug.Assert(prop == PropType.Mine || prop == PropType.banana);
		gameUI.showPropAttack.BoomrangMessage(prop);
	}
	
	public void HideMessage()
	{
		gameUI.gameInfo.HideGameInfo();
	}
	
	/// <summary>
	/// Seconds since the countdown ended; before ReadyGo stamps racingStartTime it is 0, so this
	/// returns Time.time itself.
	/// </summary>
	public float GetRacingTime()
	{
		return Time.time - racingStartTime;
	}
	
	public void OnApplicationPause () {
		// Pausing the app mid-race opens the game UI's pause; after the finish, or before the UI
		// exists, nothing happens.
		if(!finishRacing && gameUI != null)
			gameUI.Pause();
	}

	public void OnDisable()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	void GamePrepare()
	{
		InitUI();
		StartCoroutine(ReadyGo());
	}
	
	/// <summary>
	/// At most one intro dialog (boss, first coin game, first knockout game) opens here and sets
	/// Time.timeScale to 0. WaitForSeconds counts scaled time, so the 0.3 s wait after it only
	/// elapses once play resumes.
	/// </summary>
	private IEnumerator ReadyGo()
	{
		yield return new WaitForSeconds(1f);

		if(IsBossLv())
		{
			BossLvStart();
			yield return new WaitForSeconds(0.3f);
		}
		else if(CheckCoinLevel())
		{
			CoinLvStart();
			yield return new WaitForSeconds(0.3f);
			PlayerData.ShowCoinTut();
		}
		else if(CheckKnockoutLevel())
		{
			KnockoutLvStart();
			yield return new WaitForSeconds(0.3f);
			PlayerData.ShowKnockoutTut();
		}
		gameUI.ShowTrafficLight();
		// Three one-second ticks: ticks 1 and 2 play Traffic1 and tick 3 plays Traffic2, so cars
		// start about 3 s after the lights appear.
		for(int i = 1; i <= 3; i++)
		{
			yield return new WaitForSeconds(1f);
			gameUI.ShowCountDown(i);
			if(i==3)
				AudioManager.Instance.Traffic2();
			else
				AudioManager.Instance.Traffic1();
		}

		// The start time is stamped just before Go, so GetRacingTime and RecordResult measure from
		// the moment cars are released.
		racingStartTime = Time.time;
		startRacing = true;
		Go();
		yield return new WaitForSeconds(0.5f);
		gameUI.HideTrafficLight();
		
		// Level 1 pauses for its tutorial dialog and later levels pause on the start-prop picker,
		// which OnStartPropSelect closes; level 0 keeps running.
		if(GlobalData.SelectedLevel == 1)
		{
			UIManager.Instance.ShowDialog();
			Time.timeScale = 0f;
		}
		else if(GlobalData.SelectedLevel > 1)
		{
			gameUI.ShowStartProps();
			Time.timeScale = 0f;
		}
	}
	
	/// <summary>
	/// All three intro starters share these steps: reset tutorial data, pick the tutorial type,
	/// show the dialog and freeze time.
	/// </summary>
	public void BossLvStart()
	{
		TutorialData.InitData();
		GlobalData.tutorialType = TutorialType.Boss;
		UIManager.Instance.ShowDialog();
		GlobalData.IsInTutorial = true;
		Time.timeScale = 0.0f; 
		MyDebug.Log("Boss Lv Start!!!");
	}
	
	public void CoinLvStart()
	{
		TutorialData.InitData();
		GlobalData.tutorialType = TutorialType.Coin;
		UIManager.Instance.ShowDialog();
		GlobalData.IsInTutorial = true;
		Time.timeScale = 0.0f; 
		MyDebug.Log("CoinLvStart Lv Start!!!");
	}
	
	public void KnockoutLvStart()
	{
		TutorialData.InitData();
		GlobalData.tutorialType = TutorialType.Knockout;
		UIManager.Instance.ShowDialog();
		GlobalData.IsInTutorial = true;
		Time.timeScale = 0.0f; 
		MyDebug.Log("KnockoutLvStart Lv Start!!!");
	}

	/// <summary>
	/// True only for a coin game whose tutorial the player has not yet seen, so that intro appears
	/// once.
	/// </summary>
	public bool CheckCoinLevel()
	{
		return GameData.Instance.GetGameType() == GameType.Coin && !PlayerData.HasShowCoinTut();
	}
	
	public bool CheckKnockoutLevel()
	{
		return GameData.Instance.GetGameType() == GameType.Knockout && !PlayerData.HasShowKnockoutTut();
	}
	
	public void OnStartPropSelect()
	{
		MyDebug.Log("GameManager: OnStartPropSelect()");
		// On level 1, ReadyGo paused for the dialog rather than the prop picker, so nothing is
		// hidden or resumed here.
		if(GlobalData.SelectedLevel != 1){
			gameUI.HideStartProps();
			Time.timeScale = 1f;
		}
	}
	
	public 	void CarReady()
	{
		MessageSystem.Instance.MessageToAllCars(CarMessageType.Ready);
	}
	
	public void Go()
	{
		MessageSystem.Instance.MessageToAllCars(CarMessageType.Go);
		
		// The first elimination comes 30 s after Go, and KnockOutUpdate starts polling every 0.1 s
		// from 15 s after Go.
		if(gameType == GameType.Knockout)
		{
			nextKnockoutTime = Time.time + 30f;
			InvokeRepeating("KnockOutUpdate", 15f, 0.1f);
		}
	}

	private float nextKnockoutTime = 0;
	
	/// <summary>
	/// While under 10 s remain, each tick shows the whole seconds left. Otherwise it hides the
	/// counter and, once the deadline passes, removes the last car and moves the deadline 15 s on.
	/// Example: Go at t=100 gives a deadline of 130; at t=121.4 it shows 8; after 130 a car goes
	/// and the next deadline is 145. Polling stops when GetRidLastCar reports every car removed.
	/// </summary>
	void KnockOutUpdate()
	{
		if(Time.time < nextKnockoutTime && (nextKnockoutTime-Time.time) < 10f 
			&& gameUI.gameInfo)
		{
			gameUI.gameInfo.ShowKnockOutTime((int)(nextKnockoutTime-Time.time));
		}
		else
		{
			gameUI.gameInfo.HideKnockOutTime();
			if(Time.time > nextKnockoutTime)
			{
				// Adding to the old deadline rather than to Time.time keeps eliminations on a
				// fixed 15 s rhythm.
				nextKnockoutTime += 15f;
				GameObject lastCar;
				bool allRidOf = CarsManager.Instance.GetRidLastCar(out lastCar);
				MyDebug.Assert(lastCar != null);
				if(lastCar)
				{
					string msg;
					// The user's car gets a fixed line; other cars use their display name plus a
					// suffix.
					if(lastCar.GetComponent<CarController>().isUserControl)
					{
						msg = "you has been knocked out!";
					}
					else
					{
						CharacterName name = lastCar.GetComponent<CarTools>().characterName;
						// Display names come from displayNames; unknown characters fall back to the
						// enum name.
						msg = GetDisplayName(name.ToString()) + " 已被淘汰!";
					}
					ShowMessage(msg, 3f);
				}
				if(allRidOf)
				{
					MyDebug.Log("[KnockOut] stop!");
					CancelInvoke("KnockOutUpdate");
				}
			}
		}
	}

	private Dictionary<string, string> displayNames;
	/// <summary>
	/// Maps character enum names to display names and sizes the result arrays for six racers.
	/// </summary>
	public GameManager()
	{
		displayNames = new Dictionary<string, string>();
		displayNames.Add("Lighting", "莱特");
		displayNames.Add("Suger", "苏格");
		displayNames.Add("Lunel", "吕内尔");
		displayNames.Add("Stark", "施塔克");
		displayNames.Add("Calhoun", "卡尔霍恩");
		displayNames.Add("Shylock", "夏洛克");
		displayNames.Add("Count", "康特");
		playerRankID = new int[6];
		playerFinishTime = new float[6];
		result = new RacingResultData[6];
	}
	private string GetDisplayName(string englishName)
	{
		string resultString;
		if(displayNames.ContainsKey(englishName))
		{
			resultString = displayNames[englishName];
		}else
		{
			resultString = englishName;
		}
		return resultString;
	}
	
	public void FinishedGame()
	{
		// Repeated finish calls return here, so the record window opens only once.
		if(finishRacing) {
			return;
		}
		finishRacing = true;
		
		MyDebug.Log("[Finish Game]");
		
		ShowResult();
	}
	
	private int nextFinishedPlayerRank = 0;
	
	public void ShowResult ()
	{
		UIManager.Instance.JumpToNextWin(WindowName.RecordWin);
	}
	
	/// <summary>
	/// Non-knockout races finish when the lap count reaches TotalLaps; a higher count logs an error
	/// but still counts as finished. Knockout races never finish by laps.
	/// </summary>
	public bool IsFinished(int rd)
	{
		if(gameType != GameType.Knockout) {
			if(TotalLaps == rd) {
				return true;
			}
			if(rd > TotalLaps) {
				Debug.LogError("round > " + TotalLaps);
				return true;
			}
		}
		return false;
	}
	
	public void CheckFinalLap(int rd)
	{
		if(gameType == GameType.Knockout)
			return;
		// Fires one lap before the finish count: with TotalLaps 3, rd 2 shows the message.
		if(rd == TotalLaps - 1) {
			ShowMessage("final lap!");
		}
	}
	
	/// <summary>
	/// Appends finishers in arrival order with their time since the start; the arrays have six
	/// slots, so a seventh call throws IndexOutOfRangeException.
	/// </summary>
	public void RecordResult(int id)
	{
		playerRankID[nextFinishedPlayerRank] = id;
		playerFinishTime[nextFinishedPlayerRank] = Time.time - racingStartTime;
		nextFinishedPlayerRank++;
	}

	public void RecordResult(RacingResultData resultData)
	{
		// Ranks are 1-based, so rank 1 goes to slot 0; a rank outside 1 to 6 throws.
		int index = resultData.rank-1;
		result[index] = resultData;
	}

	public RacingResultData[] GetRecord()
	{
		return result;
	}

	public void Pause()
	{
		// The blur is only switched when quality is not Low, and Time.timeScale 0 stops scaled
		// time until Resume.
		if(QualityManager.CurrentQuality != Quality.Low)
		{
			FastBlur fb = Camera.mainCamera.GetComponent<FastBlur>();
			fb.enabled = true;
		}
		Time.timeScale = 0;
	}

	public void Resume()
	{
		if(QualityManager.CurrentQuality != Quality.Low)
		{
			FastBlur fb = Camera.mainCamera.GetComponent<FastBlur>();
			fb.enabled = false;
		}
		Time.timeScale = 1;
	}

	public void Restart(){
		// Time.timeScale is global and survives a scene load, so it is set back to 1 before
		// reloading or leaving.
		Resume();
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Exit(){
		Resume();
		SceneManager.MoveToUI(WindowName.SelectLevelWin);
	}
}

/// <summary>
/// Holds one racer's result row, stored by rank. In coin games RewardCalcManager multiplies ext by
/// five when the winner is the user.
/// </summary>
public class RacingResultData 
{
	public string characterName;
	public string carName;
	public float time;
	public int rank;
	public bool isUser = false;
	public int ext = 0; //adding data!
	
	public RacingResultData() {}
	
	public override string ToString ()
	{
		return characterName + " " + carName + " " + rank + " " + time;
	}
}
