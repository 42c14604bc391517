using UnityEngine;

/// <summary>
/// The player's attack messages: whom the player hit, who hit the player, and a boomerang of the
/// player's own mine or banana. Each shows for two seconds.
/// </summary>
public class ShowPropAttack : MonoBehaviour
{
	public UILabel label;

	public void ShowUserAttackMessage(PropType prop, CharacterName[] targets)
	{
		Show("你用" + PropName(prop) + "攻击了" + string.Join(",", System.Array.ConvertAll(targets, DriverName)));
	}

	public void ShowUnderAttackMessage(CharacterName from, PropType prop)
	{
		Show(DriverName(from) + "用" + PropName(prop) + "攻击了你");
	}

	public void BoomrangMessage(PropType prop)
	{
		Show("你被自己的" + PropName(prop) + "击中了");
	}

	string DriverName(CharacterName driver)
	{
		return GameData.Instance.characterData[(int)driver].name;
	}

	string PropName(PropType prop)
	{
		return GameData.Instance.propData[(int)prop - 1].name;
	}

	void Show(string text)
	{
		label.text = text;
		label.enabled = true;
		CancelInvoke("Hide");
		Invoke("Hide", 2f);
	}

	void Hide()
	{
		label.enabled = false;
	}
}
