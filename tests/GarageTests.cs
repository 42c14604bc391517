/*
 * Garage tests each start the host from the start screen, close the boot turntable and open the
 * car screen, then click through buying, selecting, colouring and upgrading cars. Prefs are
 * written beforehand, mostly with the tutorial finished, so the garage starts from a known stock
 * of coins, gems and parts. Persistence is checked by running a second process on the same prefs
 * file.
 */
using Xunit;

public class GarageTests
{
	/// <summary>
	/// Closing the turntable window first matters: it sits above the play window at boot.
	/// </summary>
	static readonly string[] ToGarage = { "wait 4", "click Close", "click Play", "click Car" };

	static string Run(string prefs, params string[] commands)
	{
		var all = new System.Collections.Generic.List<string>(ToGarage);
		all.AddRange(commands);
		all.Add("quit");
		return HostRun.Run(prefs, all.ToArray());
	}

	[Fact]
	public void BrowseBuyWithGemsSelectAndColour()
	{
		string prefs = SavedPrefs.TutorialDone();
		string output = Run(prefs, "click Right", "show", "click BuyGem", "click Select", "click Color", "click Color", "wait 0.1", "show");
		// The price is read from the earlier show, before BuyGem is clicked.
		Assert.Contains("label Price: 15", output);
		string screen = HostRun.LastScreen(output);
		Assert.Contains("label Name: 越野车", screen);
		Assert.Contains("label Label: 已选择", screen);
		Assert.Contains("label Label: 3/7", screen);
		// 85 is the 100 starting gems less the price of 15 asserted above.
		Assert.Contains("label Gem: 85", screen);
		// A second process reading the same prefs must still show the bought car, so the purchase
		// was saved.
		string again = Run(prefs, "show");
		Assert.Contains("label Name: 越野车", HostRun.LastScreen(again));
	}

	[Fact]
	public void BuyingWithoutEnoughCoinsOpensThePopup()
	{
		string output = Run(SavedPrefs.TutorialDone(), "click Left", "click BuyCoin", "show");
		string screen = HostRun.LastScreen(output);
		Assert.Contains("label Content: 缺少金币", screen);
		Assert.DoesNotContain("Buy RocketCar", output);
	}

	[Fact]
	public void LevelUpSpendsGoldAndPartsAndRaisesTheStat()
	{
		// Three parts are dropped into the prefs; the screen shows them as 3/1 before the
		// level-up.
		string prefs = SavedPrefs.TutorialDone(() => PlayerData.SetDropNum(1, 3));
		string output = Run(prefs, "click Info#2", "show", "click LevelUp", "wait 0.1", "show", "click Back", "show");
		Assert.Contains("label Parts: 3/1", output);
		Assert.Contains("[audio] LevelUp", output);
		int after = output.LastIndexOf("> click Back");
		// This looks back from the last Back click to the last upgrade screen printed before it,
		// which is the one shown after LevelUp, not the one before.
		string upgraded = output.Substring(output.LastIndexOf("[CarUpdate]", after));
		Assert.Contains("label Title: MaxSpeed Lv1", upgraded);
		Assert.Contains("label Now: 43", upgraded);
		Assert.Contains("label Parts: 2/1", upgraded);
		Assert.Contains("label Coin: 900", upgraded);
		Assert.Contains("label Value: 43", HostRun.LastScreen(output));
	}

	[Fact]
	public void LevelUpWithoutPartsOrCoinsOpensThePopup()
	{
		string prefs = SavedPrefs.TutorialDone(() =>
		{
			for (int i = 0; i < 9; i++) PlayerData.AddCarLv(CarName.RocketCar, CarUpadeteType.MaxSpeed);
		});
		// The nine levels make the next upgrade cost more than the stock; the first run stays on
		// the starting car and lacks parts, and the second moves Left first and lacks coins.
		string noParts = Run(prefs, "click Info#2", "click LevelUp", "show");
		Assert.Contains("label Content: 缺少汽车零件", HostRun.LastScreen(noParts));
		string noCoins = Run(prefs, "click Left", "click Info#2", "click LevelUp", "show");
		Assert.Contains("label Content: 缺少金币", HostRun.LastScreen(noCoins));
	}

	[Fact]
	public void TheLastLevelCannotBePassed()
	{
		string prefs = SavedPrefs.TutorialDone(() =>
		{
			// Ten Handling levels reach the cap, so the screen shows MAX and offers no LevelUp
			// button.
			for (int i = 0; i < 10; i++) PlayerData.AddCarLv(CarName.BeachCar, CarUpadeteType.Handling);
		});
		string screen = HostRun.LastScreen(Run(prefs, "click Info#3", "show"));
		Assert.Contains("label Next: MAX", screen);
		Assert.DoesNotContain("button LevelUp", screen);
	}

	[Fact]
	public void TheTopSpeedUpgradeIsFeltInTheRace()
	{
		// The race helper lives in RaceTests; 19.4 is the speed reached with the top-speed stat
		// maxed in its prefs, six seconds into driving.
		string output = RaceTests.Race(RaceTests.Player(), 1, "Level#2", "wait 5.5", "click Skip", "steer 0.33", "wait 6", "show");
		Assert.Contains(", speed 19.4", HostRun.LastScreen(output));
	}
}
