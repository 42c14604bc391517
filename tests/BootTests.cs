/*
 * Boots a fresh player's game and checks the start screen: no exception, and the turntable window
 * printed above a play window offering Play and Setting.
 */
using Xunit;

public class BootTests
{
	[Fact]
	public void BootShowsStartScreenUnderTheTurntable()
	{
		string output = HostRun.Run(HostRun.NewPrefs(), "wait 4", "show", "quit");
		string screen = HostRun.LastScreen(output);
		Assert.DoesNotContain("Exception", output);
		int turntable = screen.IndexOf("[TurnTableWin]");
		Assert.True(turntable >= 0 && turntable < screen.IndexOf("[PlayWin]"));
		Assert.Contains("button Play", screen);
		Assert.Contains("button Setting", screen);
	}
}
