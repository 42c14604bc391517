/*
 * Race tests drive whole races in the host process and check the race screens, results and
 * rewards, the knockout, coin, timed and wrong-way rules, and pause and restart. Player writes
 * prefs for a strong player, and Race clicks from the start screen through level select to
 * GameStart, with a page count of Right clicks. Some tests use PropRuleTests.InRace instead and
 * call ranking, finishing and reward code inside the test process.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Prefs of a player past the tutorial, steering by tilt, with the levels open and the first
	/// car's top speed upgraded to the last level, so that the race is the player's to win.
	/// </summary>
	public static string Player()
	{
		// Tilt control is stored so that the "steer" command drives the kart; 200 stars open all
		// levels.
		return SavedPrefs.TutorialDone(() =>
		{
			UnityEngine.PlayerPrefs.SetInt("controlType", (int)ControlType.Acceleration);
			EncryptedPlayerPrefs.SetInt("allStars", 200);
			EncryptedPlayerPrefs.SetInt("BeachCarMaxSpeed", 10);
		});
	}

	/// <summary>Level 1-4 races for speed: the props are speed-ups only.</summary>
	const string SpeedLevel = "Level#4";
	/// <summary>Level 2-2 is timed: the player drives alone.</summary>
	const string TimedLevel = "Level#2";

	/// <summary>From the start screen to the level's start; page is the level select page.</summary>
	public static string Race(string prefs, int page, string level, params string[] commands)
	{
		// Four seconds of boot, then the turntable is closed and the level select is opened.
		var all = new List<string> { "wait 4", "click Close", "click Play", "click Mission" };
		// Each page turn waits a second so the page has finished moving before the next click.
		for (int i = 0; i < page; i++)
		{
			all.Add("click Right");
			all.Add("wait 1");
		}
		all.Add("click " + level);
		all.Add("click GameStart");
		all.AddRange(commands);
		all.Add("quit");
		return HostRun.Run(prefs, all.ToArray());
	}


	[Fact]
	public void RacingLevelFromCountdownToRewards()
	{
		// Times between shows are chosen to land on the countdown, the frozen picker, lap two, the
		// results and the rewards in turn.
		string output = Race(Player(), 0, SpeedLevel, "wait 1.5", "show", "wait 3.2", "show", "wait 1", "show", "click Skip", "steer 0.33",
			"wait 12.5", "show", "wait 15", "click Continue", "show", "click GetObjectWin", "wait 1", "show", "click Next", "wait 1", "show");
		Assert.DoesNotContain("Exception", output);
		// "> wait 1\n" ends at the newline so it does not match "> wait 1.5" earlier in the
		// output.
		Assert.Contains("label Count: 3", HostRun.Between(output, "> wait 1.5", "> wait 3.2"));
		string picker = HostRun.Between(output, "> wait 3.2", "> wait 1\n");
		Assert.Contains("button Skip", picker);
		string frozen = HostRun.Between(output, "> wait 1\n", "> click Skip");
		// The race time shown at the picker is still shown a second later, so the clock is stopped
		// while the picker waits.
		Assert.Contains(HostRun.Between(picker, "label Time:", "\n"), frozen);
		string lap2 = HostRun.Between(output, "> wait 12.5", "> wait 15");
		Assert.Contains("label Message: final lap!", lap2);
		Assert.Contains("label Lap: 2/2", lap2);
		Assert.Contains("label Rank: 1/4", lap2);
		string record = HostRun.Between(output, "> click Continue", "> click GetObjectWin");
		Assert.Contains("[GetObjectWin]", record);
		Assert.Contains("label Num: +180", record);
		string reward = HostRun.Between(output, "> click GetObjectWin", "> click Next");
		Assert.Contains("label Rank: 第1", reward);
		// 1180 is the starting 1000 coins plus the 180 shown on the record screen.
		Assert.Contains("label Coin: 1180", reward);
		Assert.Contains("Get Drop: ", reward);
		string select = HostRun.LastScreen(output);
		Assert.Contains("[SelectLevelWin]", select);
		// 203 is the stored 200 stars plus the three won in this race.
		Assert.Contains("label Star: 203", select);
	}

	[Fact]
	public void ResultsListRanksDriversTimesAndSaveTheBest()
	{
		string prefs = Player();
		string output = Race(prefs, 0, SpeedLevel, "wait 5.5", "click Skip", "steer 0.33", "wait 45", "show", "quit");
		string screen = HostRun.LastScreen(output);
		Assert.Contains("[RecordWin]", screen);
		Assert.Contains("label Name: 莱特", screen);
		// Four time rows, one for each kart that finished, and the result is logged to analytics
		// once.
		Assert.Equal(4, screen.Split("label Time:").Length - 1);
		Assert.Equal(1, output.Split("[analytics] GameResult").Length - 1);
		string best = HostRun.Between(screen, "label BestTime:", "\n");
		// A second run on the same prefs shows the level's best time and three stars.
		string again = HostRun.LastScreen(HostRun.Run(prefs, "wait 4", "click Close", "click Play", "click Mission", "click " + SpeedLevel, "show", "quit"));
		Assert.Contains(best, again);
		Assert.Contains("sprite Star3: star", again);
	}

	[Fact]
	public void RetrySpendsEnergyAndRestarts()
	{
		string output = Race(Player(), 0, SpeedLevel, "wait 5.5", "click Skip", "steer 0.33", "wait 30", "click Continue",
			"click GetObjectWin", "wait 1", "click Retry", "wait 2", "show", "click Pause", "show");
		// Playing the level logs PlayLevel once at the start and once at the retry.
		Assert.Equal(2, output.Split("[analytics] PlayLevel 3").Length - 1);
		Assert.Contains("[GameUI]", HostRun.Between(output, "> wait 2", "> click Pause"));
		// Two starts take full energy from 10 down to 8.
		Assert.Contains("label Energy: 8", HostRun.LastScreen(output));
	}

	[Fact]
	public void AKartCrossingTheLineForItsLastLapFinishesAtItsRankThere() => PropRuleTests.InRace(() =>
	{
		// The last kart is put on its final lap at the last waypoint, so crossing the line
		// finishes the race for it.
		CarTools last = PropRuleTests.Ranked(6).GetComponent<CarTools>();
		last.round = GameManager.Instance.TotalLaps - 1;
		last.curIdx = WayPointsMgr.Instance.wayPoints.Length - 1;
		// The record's first slot must be filled and the sixth left empty, so the kart is filed
		// where it finishes and not at the sixth place it held.
		last.OnEnterFinishZone();
		Assert.NotNull(GameManager.Instance.GetRecord()[0]);
		Assert.Null(GameManager.Instance.GetRecord()[5]);
	});

	[Fact]
	public void KnockoutAndKartsInFrontGoByTheRanksOfTheMoment() => PropRuleTests.InRace(() =>
	{
		// After the leader has finished, the kart in last place sees only the four karts still
		// racing ahead of it, with no null entry.
		PropRuleTests.Ranked(1).GetComponent<CarTools>().Finished();
		GameObject[] front = CarsManager.Instance.GetFrontAllCars(PropRuleTests.Ranked(6));
		Assert.Equal(4, front.Length);
		Assert.DoesNotContain(null, front);
		GameObject wasLast = PropRuleTests.Ranked(6), nowLast = PropRuleTests.Ranked(5), knocked;
		// An extra lap moves the last kart ahead, so the knockout must take the kart that was
		// fifth a moment before.
		wasLast.GetComponent<CarTools>().round++;
		CarsManager.Instance.GetRidLastCar(out knocked);
		Assert.Same(nowLast, knocked);
	});

	[Fact]
	public void DoubleBoughtOnTheRewardScreenCreditsTheCoinsOnce() => PropRuleTests.InRace(() =>
	{
		GlobalData.rank = 1;
		// First place with 100 coins; the popup is opened and closed twice, yet the coins are
		// added only once.
		GameManager.Instance.rewardCalc.coinNum = 100;
		UIManager.Instance.JumpToNextWin(WindowName.RewardWin);
		int coins = PlayerData.Coin;
		PlayerData.HasBuyDouble = true;
		for (int i = 0; i < 2; i++)
		{
			UIManager.Instance.ShowPopup1(WindowName.BuyDouble);
			UIManager.Instance.ClosePopup1();
		}
		Assert.Equal(coins + 100, PlayerData.Coin);
	});

	[Fact]
	public void HeaderShowsTheEnergyTimeAgainOnceFullEnergyIsSpent() => PropRuleTests.InRace(() =>
	{
		HeadWin head = (HeadWin)UIManager.Instance.ShowWindow(WindowName.Head);
		// At full energy the header hides the refill time; after one energy is spent and a frame
		// is run, it shows it.
		Assert.False(head.EnergyTimeLeft.enabled);
		EnergyManager.CostOneEnergy();
		Engine.RunFrame();
		Assert.True(head.EnergyTimeLeft.enabled);
	});

	[Fact]
	public void TimingLevelIsThePlayerAlone()
	{
		string output = Race(Player(), 1, TimedLevel, "wait 5.5", "show", "click Skip", "steer 0.33", "wait 30", "show");
		// On the timed level no AI kart is printed, and the results list a single time.
		Assert.DoesNotContain("MapAI", HostRun.Between(output, "> wait 5.5", "> click Skip"));
		Assert.Contains("[RecordWin]", HostRun.LastScreen(output));
		Assert.Equal(1, HostRun.LastScreen(output).Split("label Time:").Length - 1);
	}

	[Fact]
	public void KnockoutTakesOutTheLastKartEveryFifteenSeconds()
	{
		string output = Race(Player(), 0, "Level#5", "wait 2", "click DialogWin", "wait 4", "click Skip", "steer 0.33",
			"wait 25", "show", "wait 4.7", "show", "wait 15", "show", "wait 55", "show");
		string countdown = HostRun.Between(output, "> wait 25", "> wait 4.7");
		Assert.Contains("label KnockOut: ", countdown);
		// An AI's missile may leave the player facing the wrong way, and that warning replaces the
		// message; so it is looked for just after each of the first two knockouts.
		Assert.Contains("已被淘汰!", HostRun.Between(output, "> wait 4.7", "> wait 55"));
		Assert.True(output.Split("is Knockout!").Length - 1 >= 2);
		Assert.Contains("[RecordWin]", HostRun.LastScreen(output));
	}

	[Fact]
	public void CoinLevelCountsCoinsIntoTheReward()
	{
		string output = Race(Player(), 0, "Level#6", "wait 2", "click DialogWin", "wait 4", "click Skip", "steer 0.33",
			"wait 2.8", "show", "wait 37.2", "show", "click Continue", "wait 1", "show");
		// The Between result starts with "label Coins: ", which is 13 characters, so Substring(13)
		// leaves only the number.
		int coins = int.Parse(HostRun.Between(HostRun.Between(output, "> wait 2.8", "> wait 37.2"), "label Coins: ", "\n").Substring(13));
		Assert.Equal(1, coins);
		string reward = HostRun.Between(output, "[GetObjectWin]", "sprite Item2");
		// "label Num: +" is 12 characters, so Substring(12) leaves the number of coins in the
		// first reward item.
		int coinReward = int.Parse(HostRun.Between(reward, "label Num: +", "\n").Substring(12));
		// The reward is at least 220 plus five per coin collected; with one coin that is at least
		// 225.
		Assert.True(coinReward >= 220 + 5 * coins);
	}

	[Fact]
	public void WrongWayWarnsThenRespawns()
	{
		// Steering fully to one side for four seconds turns the kart the wrong way, which warns
		// and then respawns it.
		string output = Race(Player(), 1, TimedLevel, "wait 5.5", "click Skip", "steer 1", "wait 4", "steer 0", "show", "wait 8");
		Assert.Contains("label Message: wrong direction!", HostRun.LastScreen(output));
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("Checke_If_Wrong_Direction", output);
		Assert.Contains("Relive!!!", output);
	}

	[Fact]
	public void PauseResumeSettingRestartAndExit()
	{
		// "background" sends the app to the background, which must open the pause window.
		string output = Race(Player(), 1, TimedLevel, "wait 5.5", "click Skip", "wait 1", "click Pause", "show", "click Resume", "show",
			"background", "show", "click Setting", "show", "click Back", "show", "click Restart", "wait 2", "click Pause", "click Exit", "wait 1", "show");
		Assert.Contains("[Pause]", HostRun.Between(output, "> click Pause", "> click Resume"));
		Assert.Contains("[GameUI]", HostRun.Between(output, "> click Resume", "> background"));
		Assert.Contains("[Pause]", HostRun.Between(output, "> background", "> click Setting"));
		Assert.Contains("[Setting]", HostRun.Between(output, "> click Setting", "> click Back"));
		Assert.Contains("[Pause]", HostRun.Between(output, "> click Back", "> click Restart"));
		// The level is logged twice: once at the first start and once at Restart.
		Assert.Equal(2, output.Split("[analytics] PlayLevel 7").Length - 1);
		Assert.Contains("[SelectLevelWin]", HostRun.LastScreen(output));
	}
}
