using UnityEngine;

/// <summary>
/// The upgrade of one stat of GlobalData.carName: the value now and at the next level, and the
/// gold, the car's own parts (its drop) and the common parts (the screw) the next level costs.
/// </summary>
public class CarUpdate : WindowBase
{
	/// <summary>The drop that serves every car as its common part.</summary>
	public const int CommonPart = 7;

	public UILabel title;
	public UILabel now;
	public UILabel next;
	public UILabel gold;
	public UILabel parts;
	public UILabel commonParts;
	public GameObject levelUp;

	private CarName car;
	private CarUpadeteType type;
	private int lv;

	public override void Show()
	{
		gameObject.SetActiveRecursively(true);
		car = GlobalData.carName;
		type = GlobalData.carUpdateType;
		lv = PlayerData.GetCarLv(car, type);
		GameData data = GameData.Instance;
		title.text = type + " Lv" + lv;
		now.text = data.GetCarLvData(car, type, lv).ToString("0.##");
		if (IsMaxLevel())
		{
			next.text = "MAX";
			levelUp.SetActiveRecursively(false);
			gold.gameObject.SetActiveRecursively(false);
			parts.gameObject.SetActiveRecursively(false);
			commonParts.gameObject.SetActiveRecursively(false);
			return;
		}
		next.text = data.GetCarLvData(car, type, lv + 1).ToString("0.##");
		gold.text = data.GetCarItemGold(car, type, lv).ToString();
		parts.text = PlayerData.GetDropNum(OwnPart()) + "/" + data.GetCarPartNum(car, lv);
		commonParts.text = PlayerData.GetDropNum(CommonPart) + "/" + data.GetCommonPartNum(car, lv);
	}

	public override void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public override void OnEscape()
	{
		Back();
	}

	/// <summary>Each car's own parts are its drop, "car01" to "car06".</summary>
	int OwnPart()
	{
		return (int)car + 1;
	}

	bool IsMaxLevel()
	{
		return lv >= GameData.Instance.carLevelupData[(int)car].sPrice.Length;
	}

	public void LevelUp()
	{
		GameData data = GameData.Instance;
		int needGold = data.GetCarItemGold(car, type, lv);
		int needParts = data.GetCarPartNum(car, lv);
		int needCommon = data.GetCommonPartNum(car, lv);
		if (PlayerData.Coin < needGold)
		{
			Lack(PopWinContent.LackCoin);
			return;
		}
		if (PlayerData.GetDropNum(OwnPart()) < needParts || PlayerData.GetDropNum(CommonPart) < needCommon)
		{
			Lack(PopWinContent.LackCarItem);
			return;
		}
		PlayerData.UseCoin(needGold);
		PlayerData.AddDrop(OwnPart(), -needParts);
		PlayerData.AddDrop(CommonPart, -needCommon);
		PlayerData.AddCarLv(car, type);
		AudioManager.Instance.PlayLevelUp();
		Show();
	}

	void Lack(PopWinContent content)
	{
		PopupWin.contentType = content;
		UIManager.Instance.ShowPopup2(WindowName.PopupWin);
	}

	/// <summary>Fills the parts the next level needs: the tutorial's gift of parts.</summary>
	public void SetFull()
	{
		GameData data = GameData.Instance;
		PlayerData.SetDropNum(OwnPart(), Mathf.Max(PlayerData.GetDropNum(OwnPart()), data.GetCarPartNum(car, lv)));
		PlayerData.SetDropNum(CommonPart, Mathf.Max(PlayerData.GetDropNum(CommonPart), data.GetCommonPartNum(car, lv)));
		Show();
	}

	public void Back()
	{
		UIManager.Instance.ClosePopup1();
	}
}
