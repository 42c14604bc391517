/*
 * Serializable prop row; probabilitySum is the running total that GameData.GetProp compares
 * against a random roll.
 */
using System;

[Serializable]
public class PropData {
	
	public int id;
	public string introduce;//道具介绍
	public float price;//道具价格
	public float probability;//道具概率
	public float probabilitySum;

	public string name;

	public override string ToString ()
	{
		return string.Format ("{0} {1} {2} {3}", id, introduce, price, probability);		
	}
}
