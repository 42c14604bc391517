/*
 * Garage window: browsing moves a local car value that wraps around the car table. Buying,
 * selecting, recolouring and a closing popup all end in ShowCar, which redraws the labels, the
 * upgrade rows and the 3D model from PlayerData. Browsing alone never changes the selected car;
 * Select writes PlayerData.Car, and only for an owned car. ShowCar also stores the browsed car in
 * GlobalData.carName, so the CarUpdate popup works on the car being viewed.
 */
using UnityEngine;

/// <summary>
/// The garage: the six cars browsed left and right, bought with coins or gems, selected and
/// coloured, with one upgrade row for each CarUpadeteType.
/// </summary>
public class CarData : WindowBase
{
	public UILabel carName;
	public GameObject[] items;
	public GameObject buyObj;
	public UILabel priceCoin;
	public UILabel priceGem;
	public GameObject selectObj;
	public UILabel selectLabel;
	public UILabel colorLabel;

	private CarName car;

	public override void Show()
	{
		UIManager.Instance.ShowWindow(WindowName.Head);
		gameObject.SetActiveRecursively(true);
		// Each opening starts from the player's selected car, not from the last car browsed.
		car = PlayerData.Car;
		ShowCar();
	}

	public override void Hide()
	{
		UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively(false);
	}

	public override void OnEscape()
	{
		Back();
	}

	void ShowCar()
	{
		GlobalData.carName = car;
		carName.text = GameData.Instance.GetCarName(car);
		UI3dScene.Instance.ShowCar(car);
		for (int i = 0; i < items.Length; i++)
		{
			items[i].GetComponent<CarUpateItem>().Show(car);
		}
		// The colour index is shown 1-based, so index 0 of a car with three colours reads "1/3".
		colorLabel.text = (PlayerData.GetCarColorIndex(car) + 1) + "/" + GameData.GetCarColors(car).Length;

		bool owned = PlayerData.HasBuyCar(car);
		buyObj.SetActiveRecursively(!owned);
		selectObj.SetActiveRecursively(owned);
		if (owned)
		{
			bool selected = car == PlayerData.Car;
			selectLabel.text = selected ? "已选择" : "选择";
			// The select button stays disabled while the browsed car is already the selected one.
			selectObj.GetComponent<UIButton>().isEnabled = !selected;
		}
		else
		{
			priceCoin.text = GameData.Instance.GetCarPriceCoin(car).ToString();
			priceGem.text = GameData.Instance.GetCarPriceGem(car).ToString();
		}
	}

	/// <summary>UIManager sends this when a popup over the garage closes.</summary>
	void Refresh()
	{
		ShowCar();
	}

	public void Left()
	{
		int count = GameData.Instance.carInitData.Length;
		// Adding count before the modulo keeps the result non-negative: with six cars, Left from
		// car 0 gives (0 + 6 - 1) % 6 = 5.
		car = (CarName)(((int)car + count - 1) % count);
		ShowCar();
	}

	public void Right()
	{
		car = (CarName)(((int)car + 1) % GameData.Instance.carInitData.Length);
		ShowCar();
	}

	public void BuyCoin()
	{
		Buy(PlayerData.UseCoin(GameData.Instance.GetCarPriceCoin(car)), PopWinContent.LackCoin);
	}

	public void BuyGem()
	{
		Buy(PlayerData.UseGem(GameData.Instance.GetCarPriceGem(car)), PopWinContent.LackGem);
	}

	/// <summary>
	/// The paid flag comes from PlayerData.UseCoin or UseGem; when it is false, a lack-coin or
	/// lack-gem popup opens instead of the purchase.
	/// </summary>
	void Buy(bool paid, PopWinContent lack)
	{
		if (paid)
		{
			PlayerData.BuyCar(car);
			ShowCar();
		}
		else
		{
			PopupWin.contentType = lack;
			UIManager.Instance.ShowPopup1(WindowName.PopupWin);
		}
	}

	public void Select()
	{
		if (PlayerData.HasBuyCar(car))
		{
			PlayerData.Car = car;
			ShowCar();
		}
	}

	/// <summary>Steps through the car's colours; the first is its own.</summary>
	public void ChangeColor()
	{
		// After the last colour it wraps back to index 0, the car's own colour.
		int idx = (PlayerData.GetCarColorIndex(car) + 1) % GameData.GetCarColors(car).Length;
		PlayerData.SetCarColorIndex(car, idx);
		ShowCar();
	}

	public void Back()
	{
		UIManager.Instance.JumpToNextWin(WindowName.MainWin);
	}
}
