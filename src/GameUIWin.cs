/*
 * The race's HUD, refreshed by polling: Update reads CarsManager and GameManager every frame to
 * rewrite the rank, lap, clock and held-prop labels. Other callers switch the traffic light,
 * start-prop picker and arrow on and off through the Show/Hide pairs. Those pairs record their
 * state in flags, so Show, which activates the whole window, can put each part back as last set.
 * InitData zeroes the coins, shows the window and hooks the brake button's press handler. Escape
 * and the pause button both pause GameManager and jump to the pause window.
 */
using UnityEngine;

/// <summary>
/// The race's display: rank, lap, race time, the prop held with its use button, the coins of a
/// coin level, the traffic light and countdown, the start-prop picker, messages, the pause
/// button, the brake and the minimap.
/// </summary>
public class GameUIWin : WindowBase
{
	public GameInfo gameInfo;
	public ShowPropAttack showPropAttack;
	public StartProps startProps;
	public GameObject RightBrake;
	public UILabel rank;
	public UILabel lap;
	public UILabel time;
	public UILabel coins;
	public UISprite propIcon;
	public UILabel propNum;
	public GameObject trafficLight;
	public UILabel countDown;
	public GameObject arrow;

	/// <summary>
	/// Remembered so Show can restore the picker, light and arrow. Without these flags, re-showing
	/// the window would leave all three active.
	/// </summary>
	private bool startPropsShown;
	private bool lightShown;
	private bool arrowShown;

	public override void Show()
	{
		gameObject.SetActiveRecursively(true);
		startProps.gameObject.SetActiveRecursively(startPropsShown);
		trafficLight.SetActiveRecursively(lightShown);
		arrow.SetActiveRecursively(arrowShown);
		// The coin counter is visible only in coin levels.
		coins.gameObject.SetActiveRecursively(GlobalData.gameType == GameType.Coin);
	}

	public override void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public override void OnEscape()
	{
		Pause();
	}

	public void InitData()
	{
		SetCoins(0);
		Show();
		UIEventListener.Get(RightBrake).onPress = OnBrake;
	}

	void Update()
	{
		CarsManager cars = CarsManager.Instance;
		int r = cars.GetPlayerRank();
		// A rank of 0 or less leaves the label blank. For example, rank 2 among 6 karts shows
		// "2/6".
		rank.text = r > 0 ? r + "/" + cars.carsNumber : string.Empty;
		GameManager gm = GameManager.Instance;
		// The player's lap is zero-based, hence the +1, and it is capped at TotalLaps. After the
		// last lap of a 3-lap race it reads "3/3" rather than "4/3". Knockout races show no lap.
		lap.text = gm.gameType == GameType.Knockout ? string.Empty : Mathf.Min(cars.GetPlayerLap() + 1, gm.TotalLaps) + "/" + gm.TotalLaps;
		float t = gm.startRacing ? gm.GetRacingTime() : 0f;
		// Worked example: t = 75.5 gives 75/60 = 1 and 75.5 % 60 = 15.5, so the label reads
		// "01:15.50". Before the start the clock shows "00:00.00".
		time.text = string.Format("{0:00}:{1:00.00}", (int)t / 60, t % 60f);
		PropType type;
		int num;
		cars.GetPlayerPropData(out type, out num);
		propIcon.spriteName = type == PropType.NULL ? string.Empty : GameData.GetPropSpriteName(type);
		// The count appears only when positive, for example "x2" for a pair of mines.
		propNum.text = num > 0 ? "x" + num : string.Empty;
	}

	public void SetCoins(int num)
	{
		coins.text = num.ToString();
	}

	public void Pause()
	{
		GameManager.Instance.Pause();
		UIManager.Instance.JumpToNextWin(WindowName.Pause);
	}

	public void UseProp()
	{
		GameObject car = CarsManager.Instance.GetUserCar();
		// Nothing is used without a user car or once the race is finished.
		if (car && !GameManager.Instance.finishRacing)
		{
			car.GetComponent<PropsController>().Use();
		}
	}

	void OnBrake(GameObject go, bool pressed)
	{
		GameObject car = CarsManager.Instance.GetUserCar();
		if (car)
		{
			// The brake follows the button's press state: held down sets it, and release clears
			// it.
			car.GetComponent<CarController>().brake = pressed;
		}
	}

	/// <summary>The light shows 3, then 2, 1 and Go as GameManager counts.</summary>
	public void ShowTrafficLight()
	{
		lightShown = true;
		trafficLight.SetActiveRecursively(true);
		countDown.text = "3";
	}

	public void ShowCountDown(int i)
	{
		// ShowTrafficLight has already shown "3". Here i = 0, 1 and 2 show "3", "2" and "1", and
		// any i of 3 or more shows "Go".
		countDown.text = i < 3 ? (3 - i).ToString() : "Go";
	}

	public void HideTrafficLight()
	{
		lightShown = false;
		trafficLight.SetActiveRecursively(false);
	}

	public void ShowStartProps()
	{
		startPropsShown = true;
		startProps.gameObject.SetActiveRecursively(true);
		// Each prop re-reads its count and enables its button every time the picker opens, so
		// props spent by an earlier Pick are reflected.
		foreach (StartProp p in startProps.props)
		{
			p.Show();
		}
	}

	public void HideStartProps()
	{
		startPropsShown = false;
		startProps.gameObject.SetActiveRecursively(false);
	}

	/// <summary>Skips the start-prop picker.</summary>
	public void SkipStartProps()
	{
		// Ends the picker through the same GameManager callback as StartProp.Pick, but uses no
		// prop.
		GameManager.Instance.OnStartPropSelect();
	}

	public void ShowArrow()
	{
		arrowShown = true;
		arrow.SetActiveRecursively(true);
	}

	public void HideArrow()
	{
		arrowShown = false;
		arrow.SetActiveRecursively(false);
	}
}
