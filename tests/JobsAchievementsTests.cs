// Job 11 through the host: achievements unlocked as an endless round ends still pop up one after another over the result.
using System;
using Xunit;

[Collection("Engine")]
public class JobsAchievementsTests
{
	[Fact]
	public void Job11_UnlocksAtARoundsEndPopUpOneAfterAnotherOverTheResult()
	{
		string dir = Host.Returning(p =>
		{
			p.UnlockEndless();
			p.SetTopScore(11);
			for (int i = 0; i < 99; i++)
			{
				p.EndlessPlayIncreaseCount();
			}
		});
		// the 100th play, lost with one dot on the circle: plays100 and gameover at once
		string o = Host.Run(dir, "tap PanelEndless; wait 0.5; tap EndlessPlay; wait 1.5; tap Tap; tap Tap; wait 1.5; show AchievementPopup; wait 2.3; show AchievementPopup; wait 3; show AchievementPopup");
		int first = o.IndexOf("Title \"Regular\" #FFFFFF, Description \"PLAY ENDLESS MODE 100 TIMES\"");
		int second = o.IndexOf("Title \"Clean finish\" #FFFFFF, Description \"LOSE WITH FEWER THAN 3 DOTS ON THE CIRCLE\"");
		Assert.True(first > 0 && first < o.IndexOf("> wait 2.3") && o.IndexOf("> wait 2.3") < second, o);
		Assert.Equal(2, o.Split("Sound: achievement").Length - 1);
		Assert.Contains("show: no active object named AchievementPopup", Host.After(o, "> wait 3"));
	}
}
