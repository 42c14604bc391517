using UnityEngine;

/// <summary>
/// The menu's 3D scene behind the windows: the driver shown in driver select, browsed left and
/// right, and the sale's driver shown while the sale is open.
/// </summary>
public class UI3dScene : MonoBehaviour
{
	public static UI3dScene Instance { get; private set; }

	private CharacterName shownChar;
	private GameObject character;
	private Transform characterTransform;
	private GameObject car;
	private static GameObject saleShow;

	void Awake()
	{
		Instance = this;
	}

	public void OnUIWinChange(WindowName from, WindowName to)
	{
		if (to == WindowName.SelectCharacterWin)
		{
			ShowChar(PlayerData.character);
		}
		else if (from == WindowName.SelectCharacterWin && character)
		{
			Destroy(character);
		}
		if (from == WindowName.CarData && car)
		{
			Destroy(car);
		}
	}

	/// <summary>
	/// Shows the car's "_UI" model, named "car", in the colour the player chose for it.
	/// </summary>
	public void ShowCar(CarName cn)
	{
		if (car)
		{
			Destroy(car);
		}
		car = Instantiate(Resources.Load(GameData.GetCarResourceName(cn) + "_UI")) as GameObject;
		car.name = "car";
		car.transform.parent = transform;
		car.GetComponentInChildren<Renderer>().material.color = GameData.GetCarColor(cn, PlayerData.GetCarColorIndex(cn));
	}

	public CharacterName ShowLeftChar()
	{
		ShowChar((CharacterName)(((int)shownChar + (int)CharacterName.Count - 1) % (int)CharacterName.Count));
		return shownChar;
	}

	public CharacterName ShowRightChar()
	{
		ShowChar((CharacterName)(((int)shownChar + 1) % (int)CharacterName.Count));
		return shownChar;
	}

	void ShowChar(CharacterName cn)
	{
		if (character)
		{
			Destroy(character);
		}
		shownChar = cn;
		LoadPlayerCharacter(cn, ref character, ref characterTransform);
		characterTransform.parent = transform;
	}

	/// <summary>
	/// Makes a copy of the driver's "_UI" prefab and hands back the object and its transform.
	/// </summary>
	public static void LoadPlayerCharacter(CharacterName cn, ref GameObject go, ref Transform t)
	{
		go = Instantiate(Resources.Load(GameData.GetCharUIResourceName(cn))) as GameObject;
		t = go.transform;
	}

	/// <summary>
	/// The sale's bundle driver stands in the scene while the sale window is open.
	/// </summary>
	public static void LoadSaleShow()
	{
		if (!saleShow)
		{
			Transform t = null;
			LoadPlayerCharacter(CharacterName.Lunel, ref saleShow, ref t);
		}
	}

	public static void HideSaleShow()
	{
		if (saleShow)
		{
			Destroy(saleShow);
		}
	}
}
