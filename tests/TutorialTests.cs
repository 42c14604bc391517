/*
 * Drives a scripted game host through the tutorial and boss-dialog flows and checks the text dumps
 * it prints. Each test first builds a saved-prefs value, either fresh, hand-written, or from
 * RaceTests. It then passes that value and a command script to a runner. Assertions look at slices
 * of the output cut between echoed command markers such as "> wait 1", so the order of commands in
 * a script decides which screen each assertion sees.
 */
using Xunit;

public class TutorialTests
{

	[Fact]
	public void LevelZeroTeachesSteeringAndBrakeThenLeadsToLevelOne()
	{
		string prefs = HostRun.NewPrefs();
		string output = HostRun.Run(prefs, "wait 4", "click Close", "click Play", "wait 1", "show", "click DialogWin", "show",
			"click Acceleration", "steer 0.33", "wait 6.5", "show", "wait 2", "show", "click DialogWin", "click DialogWin", "click DialogWin",
			"wait 0.02", "show", "click RightBrake", "show", "click DialogWin", "wait 60", "click Continue", "click GetObjectWin", "wait 1", "click Next", "wait 1", "show", "quit");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("label Line: 嗨,你来了", HostRun.Between(output, "> wait 1", "> click DialogWin"));
		Assert.Contains("button Acceleration", HostRun.Between(output, "> click DialogWin", "> click Acceleration"));
		// The lesson slice is the screen shown after the 6.5 second wait, cut off where the next
		// wait is echoed.
		string lesson = HostRun.Between(output, "> wait 6.5", "> wait 2");
		Assert.Contains("label Line: 你不熟悉吗?旋转屏幕控制车辆转向.", lesson);
		// Takes the Time label text from the lesson screen and expects the same text on the screen
		// two seconds later, so the displayed time must not change while the lesson dialog is up.
		Assert.Contains(HostRun.Between(lesson, "label Time:", "\n"), HostRun.Between(output, "> wait 2", "> click DialogWin"));
		Assert.Contains("sprite Arrow: arrow", HostRun.Between(output, "> wait 0.02", "> click RightBrake"));
		Assert.Contains("label Line: 记住", HostRun.Between(output, "> click RightBrake", "> wait 60"));
		Assert.Contains("NewComer finished!", output);
		Assert.Contains("[analytics] PlayLevel 1", HostRun.Between(output, "> click Next", "> quit"));
		Assert.Contains("label Line: 哈哈哈", HostRun.LastScreen(output));
	}

	static string LevelOne()
	{
		// Builds a prefs value for a player already at the Level1 tutorial stage. It marks first
		// entry as done, stamps the entry time with the current local time and selects
		// acceleration control.
		return SavedPrefs.Write(() =>
		{
			UnityEngine.PlayerPrefs.SetInt("PlayerTutorialState", (int)PlayerTutorialState.Level1);
			UnityEngine.PlayerPrefs.SetInt("FirstEnter", 1);
			UnityEngine.PlayerPrefs.SetString("EnterTick", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			UnityEngine.PlayerPrefs.SetInt("controlType", (int)ControlType.Acceleration);
		});
	}

	[Fact]
	public void LevelOneTauntsTeachesAFreeStartPropAndFinishesTheTutorial()
	{
		string prefs = LevelOne();
		string output = HostRun.Run(prefs, "wait 4", "click Close", "click Play", "wait 1", "show", "click DialogWin", "click DialogWin",
			"wait 4.6", "show", "click DialogWin", "wait 0.02", "show", "click Shield", "click DialogWin", "steer 0.33", "wait 90",
			"click Continue", "click GetObjectWin", "wait 1", "click Next", "wait 1", "show", "quit");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("label Line: 哈哈哈", HostRun.Between(output, "> wait 1", "> click DialogWin"));
		Assert.Contains("label Line: 在这个关卡", HostRun.Between(output, "> wait 4.6", "> click DialogWin"));
		Assert.Contains("button Shield", HostRun.Between(output, "> wait 0.02", "> click Shield"));
		Assert.Contains("Level1 finished!", output);
		Assert.Contains("[SelectLevelWin]", HostRun.LastScreen(output));
		// Runs again with the same prefs value and expects Play to land on MainWin rather than a
		// tutorial screen.
		string again = HostRun.Run(prefs, "wait 4", "click Close", "click Play", "show", "quit");
		Assert.Contains("[MainWin]", HostRun.LastScreen(again));
	}

	[Fact]
	public void BossChallengesBeforeTheRaceAndAnswersTheResult()
	{
		string output = RaceTests.Race(RaceTests.Player(), 1, "Level#6", "wait 2", "show", "click DialogWin", "wait 4.6", "click Skip",
			"steer 0.33", "wait 60", "show", "click DialogWin", "wait 1", "show");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("label Line: 让我测试一下你的技巧!", HostRun.Between(output, "> wait 2", "> click DialogWin"));
		string answer = HostRun.Between(output, "> wait 60", "> click DialogWin");
		// Either closing line is accepted because the race outcome depends on how the steered run
		// ends; the slice is passed as the failure message.
		Assert.True(answer.Contains("label Line: 我们现在可以打败夏洛克了!") || answer.Contains("label Line: 你需要多加练习."), answer);
		Assert.Contains("[RecordWin]", HostRun.LastScreen(output));
	}

	[Fact]
	public void CoinAndKnockoutIntrosShowOnce()
	{
		string prefs = RaceTests.Player();
		string coin = RaceTests.Race(prefs, 0, "Level#6", "wait 2", "show", "click DialogWin", "wait 5", "click Pause", "click Exit", "wait 1",
			"click Level#5", "click GameStart", "wait 2", "show", "click DialogWin", "wait 5", "click Pause", "click Exit", "wait 1",
			"click Level#6", "click GameStart", "wait 2", "show", "click Pause", "click Exit", "wait 1", "click Level#5", "click GameStart", "wait 2", "show");
		// Splitting on "> show" puts the text before the first show in shows[0]. The screens after
		// the four shows land in shows[1] to shows[4], in order: first visits to Level#6 and
		// Level#5, then the return visits that must have no dialog.
		string[] shows = coin.Split("> show");
		Assert.Contains("label Line: 收集更多的金币", shows[1]);
		Assert.Contains("label Line: 嗯,最后一名选手将每15秒被淘汰一次", shows[2]);
		Assert.DoesNotContain("[DialogWin]", shows[3]);
		Assert.DoesNotContain("[DialogWin]", shows[4]);
	}
}
