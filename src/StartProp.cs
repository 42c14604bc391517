using UnityEngine;

/// <summary>
/// One prop of the start-prop picker: the player's count of it, and a pick that spends one and
/// uses it at once. In the tutorial's lesson (level 1) the pick is free.
/// </summary>
public class StartProp : MonoBehaviour
{
	public PropType propType;
	public UISprite icon;
	public UILabel num;

	bool IsFree()
	{
		return GlobalData.SelectedLevel == 1;
	}

	public void Show()
	{
		int count = PlayerData.GetStartProp(propType);
		icon.spriteName = GameData.GetPropSpriteName(propType);
		num.text = "x" + count;
		GetComponent<UIButton>().isEnabled = IsFree() || count > 0;
	}

	public void Pick()
	{
		if (!IsFree())
		{
			PlayerData.DecStartProp(propType);
		}
		CarsManager.Instance.UseStartProp(propType);
		GameManager.Instance.OnStartPropSelect();
	}
}
