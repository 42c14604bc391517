using Xunit;

public class BootTests
{
	[Fact]
	public void BootShowsStartScreenUnderTheTurntable()
	{
		string output = HostRun.Run(HostRun.NewPrefs(), "wait 4", "show", "quit");
		string screen = HostRun.LastScreen(output);
		Assert.DoesNotContain("Exception", output);
		Assert.True(screen.IndexOf("[TurnTableWin]") < screen.IndexOf("[PlayWin]"));
		Assert.Contains("button Play", screen);
		Assert.Contains("button Setting", screen);
	}
}
