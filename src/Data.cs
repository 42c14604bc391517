/*
 * Serializable record types for car base stats and prices, per-level car upgrade values and
 * prices, character shop entries and drop entries. GameData keeps arrays of them and usually looks
 * rows up by an enum value cast to int.
 */
using System;

[Serializable]
public class CarInitData
{
	public int id; //id
	public CarName carName;//Car name
	public string name;//chinese
	public float minSpeed;
	public float maxSpeed;
	public float acceleration;
	public float controllability;
	public float N2oSpeed;
	public float weight;
	public int gold;
	public int gem;
}


[Serializable]
public class CarLevelupData
{
	public CarName carName;
	/// <summary>
	/// Upgrade arrays are read at index level minus one by GameData.GetCarLvData, so entry 0 holds
	/// the value after the first upgrade.
	/// </summary>
	public float[] speed;
	public int[] sPrice;
	public float[] acceleration;
	public int[] aPrice;
	public float[] controllability;
	public int[] cPrice;
	public float[] n2oSpeed;
	public int[] nPrice;
	public float[] weight;
	public int[] wPrice;
	public int[] specItemNum;
	public int[] comItemNum;
}



[Serializable]
public class CharacterData {
	public CharacterName charName;
	public string name;//中文名
	
	public int item;//物品 （例如：1号人物，5号物品）
	public int gift;
	
	public int number;//数量
	public int price;//价格
}
[Serializable]
public class DropData {
	public int id;
	public string name;
	public int dropout;
}
