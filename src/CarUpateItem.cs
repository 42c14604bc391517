using UnityEngine;

/// <summary>
/// One upgrade row of the garage: the stat's level and value; info opens CarUpdate for it.
/// </summary>
public class CarUpateItem : MonoBehaviour
{
	public CarUpadeteType type;
	public UILabel level;
	public UILabel value;
	public GameObject info;

	public void Show(CarName car)
	{
		int lv = PlayerData.GetCarLv(car, type);
		level.text = "Lv" + lv;
		value.text = GameData.Instance.GetCarLvData(car, type, lv).ToString("0.##");
	}

	public void Info()
	{
		GlobalData.carUpdateType = type;
		UIManager.Instance.ShowPopup1(WindowName.CarUpdate);
	}
}
