/*
 * Buy spends price gems through PlayerData.UseGem; on success it refills energy and closes popup
 * 1, otherwise it opens PopupWin as popup 2 over this window, which stays open.
 */
using UnityEngine;

/// <summary>
/// Refills the energy for gems; short of gems, PopupWin tells so.
/// </summary>
public class BuyEnergy : WindowBase
{
	public int price;
	public UILabel priceLabel;

	public override void Show()
	{
		gameObject.SetActiveRecursively(true);
		// Written on each Show, so the label follows any change to price made between showings.
		priceLabel.text = price.ToString();
	}

	public override void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public override void OnEscape()
	{
		Close();
	}

	public void Buy()
	{
		if (PlayerData.UseGem(price))
		{
			EnergyManager.FullEnergy();
			Close();
		}
		else
		{
			PopupWin.contentType = PopWinContent.LackGem;
			UIManager.Instance.ShowPopup2(WindowName.PopupWin);
		}
	}

	public void Close()
	{
		UIManager.Instance.ClosePopup1();
	}
}
