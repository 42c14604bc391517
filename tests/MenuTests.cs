/*
 * Menu tests drive the host process through the screens before a race: start screen, main menu
 * header, level select, level info, energy purchase, drivers, settings, sale, turntable and
 * training. Each run gets its own prefs file, either empty for a first launch or written through
 * SavedPrefs, and results are read from the printed screens. Several tests run the host twice on
 * one prefs file to prove that a choice or purchase was saved.
 */
using System;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Four seconds is waited before any click so that booting has finished and the start screen is
	/// up.
	/// </summary>
	const string Boot = "wait 4";

	[Fact]
	public void PlayStartsLevelZeroThroughLoadingDuringTheTutorial()
	{
		// No prefs are written, so the tutorial is still on and Play goes straight to loading the
		// level.
		string output = HostRun.Run(HostRun.NewPrefs(), Boot, "click Close", "click Play", "wait 1", "quit");
		Assert.Contains("next Level :1", output);
	}

	[Fact]
	public void FirstLaunchStampsEnterTickForTheSaleCountdown()
	{
		string output = HostRun.Run(HostRun.NewPrefs(), Boot, "show", "quit");
		// Only the prefix is matched, so the countdown may have lost a few seconds to the boot
		// wait.
		Assert.Contains("label SaleTime: 47:59:5", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void MainMenuShowsItsButtonsAndTheHeader()
	{
		string screen = HostRun.LastScreen(HostRun.Run(SavedPrefs.TutorialDone(), Boot, "click Close", "click Play", "show", "quit"));
		Assert.Contains("[MainWin]", screen);
		Assert.Contains("button Mission", screen);
		Assert.Contains("label Coin: 1000", screen);
		Assert.Contains("label Gem: 100", screen);
		Assert.Contains("label Energy: 10", screen);
		Assert.DoesNotContain("button shop", screen);
	}

	[Fact]
	public void HeaderCountsDownToTheNextEnergyPoint()
	{
		// Eight energy with full energy due in twenty minutes; only the first digits of the
		// countdown are asserted, leaving room for seconds spent booting.
		string prefs = SavedPrefs.TutorialDone(() =>
		{
			EncryptedPlayerPrefs.SetInt("energy", 8);
			EncryptedPlayerPrefs.SetString("EnergyFullTime", DateTime.Now.AddMinutes(20).ToString("yyyy-MM-dd HH:mm:ss"));
			EncryptedPlayerPrefs.SetInt("allStars", 7);
		});
		string screen = HostRun.LastScreen(HostRun.Run(prefs, Boot, "click Close", "click Play", "show", "quit"));
		Assert.Contains("label Energy: 8", screen);
		Assert.Contains("label Star: 7", screen);
		Assert.Contains("label EnergyTime: 04:5", screen);
	}

	[Fact]
	public void LevelSelectPagesLocksStarsAndArrows()
	{
		string prefs = SavedPrefs.TutorialDone(() =>
		{
			// Two stars on one level and two in all leave the fourth level locked, showing the
			// stars it needs.
			EncryptedPlayerPrefs.SetInt("star2", 2);
			EncryptedPlayerPrefs.SetInt("allStars", 2);
		});
		string output = HostRun.Run(prefs, Boot, "click Close", "click Play", "click Mission", "wait 0.1", "show",
			"drag DragArea -300", "wait 1", "show", "click Right", "wait 1", "click Left", "wait 1", "click Left", "wait 1", "show", "quit");
		string first = HostRun.Between(output, "> show", "> drag");
		Assert.Contains("label Label: 1-4", first);
		Assert.Contains("button Level#4", first);
		Assert.Contains("label StarNeed: 4", first);
		Assert.DoesNotContain("button Left", first);
		// Text after the first "> wait 1" belongs to the screen after the drag, which must be the
		// second page with a Left arrow.
		string second = output.Substring(output.IndexOf("> wait 1"));
		Assert.Contains("label Label: 2-1", second);
		Assert.Contains("button Left", second);
		Assert.Contains("label Label: 1-1", HostRun.LastScreen(output));
	}

	[Fact]
	public void CoinLevelCoolingDownShowsItsTimeAndAToast()
	{
		string prefs = SavedPrefs.TutorialDone(() =>
		{
			EncryptedPlayerPrefs.SetInt("allStars", 6);
			// The coin level's key holds a time two hours ahead, so its button shows a countdown
			// and only raises a toast; the key's number is one below the button's, as with "2t"
			// for Level#3.
			EncryptedPlayerPrefs.SetString("coinlv5", DateTime.Now.AddHours(2).ToString());
		});
		string output = HostRun.Run(prefs, Boot, "click Close", "click Play", "click Mission", "wait 0.1", "show", "click Level#6", "quit");
		Assert.Contains("label CountDown: 01:59:5", output);
		Assert.Contains("[toast]", output);
		Assert.DoesNotContain("jump to LevelInfoWin", output);
	}

	[Fact]
	public void LevelInfoShowsTheLevelAndGameStartSpendsEnergy()
	{
		// A stored best of 75.5 seconds is printed as 01:15.50 on the level info screen.
		string prefs = SavedPrefs.TutorialDone(() => UnityEngine.PlayerPrefs.SetFloat("2t", 75.5f));
		string output = HostRun.Run(prefs, Boot, "click Close", "click Play", "click Mission", "click Level#3", "show", "click GameStart", "wait 0.1", "quit");
		string screen = HostRun.LastScreen(output);
		Assert.Contains("label Title: 1-3", screen);
		Assert.Contains("label Mode: 道具模式", screen);
		Assert.Contains("label Num: X160", screen);
		Assert.Contains("sprite Reward2: car03", screen);
		Assert.Contains("label BestTime: 最佳时间: [ffc011]01:15.50", screen);
		Assert.Contains("next Level :1", output);
		string after = HostRun.Run(prefs, Boot, "click Close", "click Play", "show", "quit");
		// A second run shows 9 energy: the 10 of full energy less the one spent by GameStart.
		Assert.Contains("label Energy: 9", HostRun.LastScreen(after));
	}

	/// <summary>
	/// Zero energy with a refill time well ahead, so the energy stays empty for the whole run.
	/// </summary>
	static string NoEnergy()
	{
		return SavedPrefs.TutorialDone(() =>
		{
			EncryptedPlayerPrefs.SetInt("energy", 0);
			EncryptedPlayerPrefs.SetString("EnergyFullTime", DateTime.Now.AddMinutes(150).ToString("yyyy-MM-dd HH:mm:ss"));
		});
	}

	[Fact]
	public void WithoutEnergyGameStartOffersEnergyForGems()
	{
		// Buying energy with gems fills it to 10 and takes 100 gems down to 80, then closes the
		// BuyEnergy window.
		string output = HostRun.Run(NoEnergy(), Boot, "click Close", "click Play", "click Mission", "click Level", "click GameStart",
			"show", "click Buy", "wait 0.1", "show", "quit");
		Assert.Contains("[BuyEnergy]", output);
		Assert.DoesNotContain("next Level", output);
		string screen = HostRun.LastScreen(output);
		Assert.Contains("label Energy: 10", screen);
		Assert.Contains("label Gem: 80", screen);
		Assert.DoesNotContain("[BuyEnergy]", screen);
	}

	[Fact]
	public void BuyingEnergyWithoutEnoughGemsOpensThePopup()
	{
		// Three cars are bought with gems first so that too few gems remain for the energy
		// purchase.
		string output = HostRun.Run(NoEnergy(), Boot, "click Close", "click Play", "click Car", "click Right", "click BuyGem", "click Right",
			"click BuyGem", "click Right", "click BuyGem", "click Back", "click Mission", "click Level", "click GameStart", "click Buy", "show", "quit");
		string screen = HostRun.LastScreen(output);
		Assert.Contains("label Content: 缺少砖石", screen);
		Assert.Contains("[BuyEnergy]", screen);
	}

	[Fact]
	public void DriverSelectBrowsesBuysWithGiftsAndSelects()
	{
		// Eight gifts are stored, enough for the first driver (8/8) but not for the next one.
		string prefs = SavedPrefs.TutorialDone(() => PlayerData.SetDropNum(8, 8));
		string output = HostRun.Run(prefs, Boot, "click Close", "click Play", "click Driver", "click Right", "show",
			"click BuyUseProp", "click select", "click Right", "click BuyUseProp", "show", "quit");
		Assert.Contains("label Num: 8/8", output);
		Assert.Contains("GetCharacter", output);
		string screen = HostRun.LastScreen(output);
		Assert.Contains("label Content: 缺少礼物", screen);
		string again = HostRun.Run(prefs, Boot, "click Close", "click Play", "click Driver", "show", "quit");
		Assert.Contains("label Name: SUGER", HostRun.LastScreen(again));
		Assert.Contains("label Label: 已选择", HostRun.LastScreen(again));
	}

	[Fact]
	public void DriverBoughtWithCoinsOnlyWhenTheyAreEnough()
	{
		// The default 1000 coins are not enough for the driver to the right, so it stays unbought.
		string output = HostRun.Run(SavedPrefs.TutorialDone(), Boot, "click Close", "click Play", "click Driver",
			"click Right", "click BuyUseCoin", "show", "quit");
		Assert.Contains("[toast] 金币数量不足", output);
		string screen = HostRun.LastScreen(output);
		Assert.Contains("label Name: SUGER", screen);
		Assert.Contains("button BuyUseCoin", screen);
	}

	[Fact]
	public void SettingsStoreControlTypeSoundAndMusic()
	{
		string prefs = HostRun.NewPrefs();
		// Right changes the control type, sfx turns sound off, and two music clicks turn music off
		// and back on.
		string output = HostRun.Run(prefs, Boot, "click Close", "click Setting", "click Right", "click sfx", "click music", "click music", "click Back", "quit");
		// The second music click, turning music back on, must start the menu music again.
		Assert.Contains("[audio] UI", HostRun.Between(output, "> click music", "> click Back"));
		string again = HostRun.Run(prefs, Boot, "click Close", "click Setting", "show", "quit");
		string screen = HostRun.LastScreen(again);
		Assert.Contains("label Label: 旋转屏幕转向", screen);
		Assert.Contains("sprite sfx: sfxOff", screen);
		Assert.Contains("sprite music: musicOn", screen);
	}

	[Fact]
	public void SaleBuysTheBundleForGems()
	{
		string output = HostRun.Run(SavedPrefs.TutorialDone(), Boot, "click Close", "click Play", "click Gift", "wait 0.1", "show",
			"click Buy", "show", "click GetSaleObj", "wait 0.1", "show", "click Back", "click Gift", "show", "quit");
		Assert.Contains("label LeftTime: 47:59:5", output);
		Assert.Contains("[GetSaleObj]", output);
		string screen = HostRun.Between(output, "> click GetSaleObj", "> click Back");
		// Between GetSaleObj and Back the gems have fallen from 100 to 22 and the gift button is
		// gone.
		Assert.Contains("label Gem: 22", screen);
		Assert.DoesNotContain("button Gift", screen);
		Assert.DoesNotContain("[SaleWin]", HostRun.LastScreen(output));
	}

	[Fact]
	public void SaleWithoutEnoughGemsOpensThePopup()
	{
		string output = HostRun.Run(SavedPrefs.TutorialDone(), Boot, "click Close", "click Play", "click Car", "click Left", "click BuyGem",
			"click Back", "click Gift", "click Buy", "show", "quit");
		string screen = HostRun.LastScreen(output);
		Assert.Contains("label Content: 缺少砖石", screen);
		Assert.Contains("[SaleWin]", screen);
	}

	[Fact]
	public void TurntableSpinGivesADrop()
	{
		// Spinning the turntable on a first launch logs a drop and shows +1; Close then removes
		// the window.
		string output = HostRun.Run(HostRun.NewPrefs(), Boot, "click Spin", "show", "click Close", "show", "quit");
		Assert.Contains("Get Drop: ", output);
		Assert.Contains("label Num: +1", output);
		Assert.DoesNotContain("[TurnTableWin]", HostRun.LastScreen(output));
	}

	[Fact]
	public void TrainingHasTheHeaderAndGoesBack()
	{
		string output = HostRun.Run(SavedPrefs.TutorialDone(), Boot, "click Close", "click Play", "click Training", "show", "click Back", "show", "quit");
		Assert.Contains("[TrainingWin]", output);
		Assert.Contains("[MainWin]", HostRun.LastScreen(output));
	}

	[Fact]
	public void TimingLevelInfoNamesItsModeAfterAnotherLevel()
	{
		string prefs = SavedPrefs.TutorialDone(() => EncryptedPlayerPrefs.SetInt("allStars", 12));
		// Twelve stars open the second page; opening one level there and then another checks that
		// the mode label follows the level shown last.
		string output = HostRun.Run(prefs, Boot, "click Close", "click Play", "click Mission", "click Right", "wait 1", "click Level#3",
			"click Back", "click Right", "wait 1", "click Level#2", "show", "quit");
		Assert.Contains("label Mode: 计时模式", HostRun.LastScreen(output));
	}

	[Fact]
	public void MenuPlaysItsMusicAtBootAndBackFromARace()
	{
		string output = RaceTests.Race(RaceTests.Player(), 0, "Level#3", "wait 5.5", "click Skip", "click Pause", "click Exit", "wait 1");
		// The menu music starts exactly once between boot and GameStart, and the race music
		// exactly once in the whole run.
		Assert.Equal(1, HostRun.Between(output, "> wait 4", "> click GameStart").Split("[audio] UI").Length - 1);
		Assert.Equal(1, output.Split("[audio] s1").Length - 1);
		Assert.Contains("[audio] UI", HostRun.Between(output, "> click Exit", "> quit"));
	}

	[Fact]
	public void ButtonsClickWithSoundOnOnly()
	{
		string output = HostRun.Run(HostRun.NewPrefs(), Boot, "click Close", "click Setting", "click sfx", "wait 1", "click Back", "quit");
		// Button clicks sound while sound is on, and after sfx is turned off no click sound
		// follows.
		Assert.Contains("[audio] button", HostRun.Between(output, "> click Close", "> click Setting"));
		Assert.DoesNotContain("[audio] button", HostRun.Between(output, "> wait 1", "> quit"));
	}
}
