using UnityEngine;

/// <summary>
/// The race's display.
/// </summary>
public class GameUIWin : WindowBase
{
	public GameInfo gameInfo;
	public ShowPropAttack showPropAttack;
	public StartProps startProps;
	public GameObject RightBrake;

	public override void Show()
	{
		gameObject.SetActiveRecursively(true);
	}

	public override void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public override void OnEscape()
	{
	}

	public void InitData() { }
	public void SetCoins(int num) { }
	public void Pause() { }
	public void ShowTrafficLight() { }
	public void HideTrafficLight() { }
	public void ShowCountDown(int i) { }
	public void ShowStartProps() { }
	public void HideStartProps() { }
	public void ShowArrow() { }
	public void HideArrow() { }
}
