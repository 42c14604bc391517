/*
 * Works out the post-race reward from GlobalData.starNum. CalcReward sets coinNum from the level
 * reward plus a coin-mode bonus, doubled if bought, then picks up to two drop item ids, with -1
 * meaning no item. It reads results through GameManager.Instance.GetRecord, so it must run after
 * they are recorded.
 */
using UnityEngine;

public class RewardCalcManager {
	public int dropItem1 = -1;
	public int dropItem2 = -1;
	public int coinNum;
	
	public void CalcReward()
	{
		coinNum = GetRewardCoin();
		if(PlayerData.HasBuyDouble){
			coinNum *= 2;
		}
		GetRewardDropout();
	}
	
	private int GetRewardCoin()
	{
		int result = GameData.Instance.GetLevelReward(GlobalData.starNum);
		if(GlobalData.gameType == GameType.Coin) {
			RacingResultData[] rrData =  GameManager.Instance.GetRecord();
			if(rrData[0].isUser)
			{
				// A winning user in a coin game gets five coins per ext: ext 12 adds 60.
				result += rrData[0].ext*5;
			}
		}
		return result;
	}

	
	private void GetRewardDropout()
	{
		if(GlobalData.starNum <= 1)
		{
			dropItem1 = dropItem2 = -1;	
		}
		else if(GlobalData.starNum == 2)
		{
			GetDrop2Star();
		}
		else
		{
			GetDrop3Star();
		}
	}

	private void GetDrop2Star()
	{
		dropItem2 = -1;
		int[] drops = GameData.Instance.levelDatas[GlobalData.SelectedLevel].drops;
		// There are drops.Length + 1 outcomes, the last meaning no drop: with 3 drops, outcome 3
		// of 0..3 leaves dropItem1 at -1.
		int result = Random.Range(0, drops.Length+1);
		if(result == drops.Length)
		{
			dropItem1 = -1;
		}
		else
		{
			dropItem1 = drops[result];
		}
	}
	
	private void GetDrop3Star()
	{
		int[] drops = GameData.Instance.levelDatas[GlobalData.SelectedLevel].drops;
		// Integer Random.Range excludes its upper bound, so result is 1 or 2: one random drop, or
		// two different drops.
		int result = Random.Range(1, 3);
		if(result == 0)
		{
			dropItem1 = dropItem2 = -1;
		}
		else if(result == 1)
		{
			int id = Random.Range(0, drops.Length);
			dropItem1 = drops[id];
			dropItem2 = -1;
		}
		else if(result == 2)
		{
			if(drops.Length == 1)
			{
				dropItem1 = drops[0];
				dropItem2 = -1;
			}
			else if(drops.Length == 2)
			{
				dropItem1 = drops[0];
				dropItem2 = drops[1];
			}
			else if(drops.Length > 2)
			{
				int[] ids = Get2Num(drops.Length);
				dropItem1 = drops[ids[0]];
				dropItem2 = drops[ids[1]];
			}
		}
	}
	
	/// <summary>
	/// Draws two different indices below max by redrawing the second whenever it equals the first;
	/// the only caller passes max above 2.
	/// </summary>
	private int[] Get2Num(int max)
	{
		int[] result = new int[2];
		bool sameItemFlag = false;
		for(int i = 0; i < 2; i++)
		{
			int id = Random.Range(0, max);
			sameItemFlag = false;
			for(int j = 0; j < i; j++)
			{
				if(id == result[j])
				{
					sameItemFlag = true;
					break;
				}
			}
			if(sameItemFlag)
				i--;
			else
				result[i] = id;
		}
		return result;
	}
}
