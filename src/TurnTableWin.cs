using UnityEngine;

/// <summary>
/// The lucky turntable: a spin costs PlayerData.TurnTablePrice gems and gives one drop, picked by
/// the weights of GameData.dropData.
/// </summary>
public class TurnTableWin : WindowBase
{
	public UILabel price;
	public UISprite resultIcon;
	public UILabel resultNum;

	public override void Show()
	{
		gameObject.SetActiveRecursively(true);
		resultIcon.gameObject.SetActiveRecursively(false);
		price.text = PlayerData.TurnTablePrice.ToString();
	}

	public override void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public override void OnEscape()
	{
		Close();
	}

	public void Spin()
	{
		if (!PlayerData.UseGem(PlayerData.TurnTablePrice))
		{
			PopupWin.contentType = PopWinContent.LackGem;
			UIManager.Instance.ShowPopup2(WindowName.PopupWin);
			return;
		}
		int drop = PickDrop();
		PlayerData.AddDrop(drop, 1);
		resultIcon.gameObject.SetActiveRecursively(true);
		resultIcon.spriteName = GameData.GetDropSpriteName(drop);
		resultNum.text = "+1";
		AudioManager.Instance.PlayGetDrop();
	}

	/// <summary>
	/// Each drop's dropout is its weight: with weights 1, 3 and 6, the third comes six times in ten.
	/// </summary>
	int PickDrop()
	{
		DropData[] drops = GameData.Instance.dropData;
		int sum = 0;
		foreach (DropData d in drops)
		{
			sum += d.dropout;
		}
		int roll = Random.Range(0, sum);
		foreach (DropData d in drops)
		{
			roll -= d.dropout;
			if (roll < 0)
			{
				return d.id;
			}
		}
		return drops[drops.Length - 1].id;
	}

	public void Close()
	{
		if (gameObject.layer == LayerMask.NameToLayer(LayerName.Popup2Layer))
		{
			UIManager.Instance.ClosePopup2();
		}
		else
		{
			UIManager.Instance.ClosePopup1();
		}
	}
}
