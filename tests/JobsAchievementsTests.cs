// Job 11 through the host: achievements unlocked in endless play, each with its popup, one after another, and kept.
using System;
using Xunit;

[Collection("Engine")]
public class JobsAchievementsTests
{
	[Fact]
	public void Job11_AchievementsPopUpOneAfterAnotherAndAreKept()
	{
		string dir = Host.NewData();
		Host.Run(dir, "wait 0.1");
		Host.Player(dir, p =>
		{
			p.UnlockEndless();
			p.SetTopScore(11);
			for (int i = 0; i < 99; i++)
			{
				p.EndlessPlayIncreaseCount();
			}
		});
		// the 100th play, lost with one dot on the circle: plays100 and gameover at once
		string play = "tap PanelEndless; wait 0.5; tap EndlessPlay; wait 1.5; tap Tap; tap Tap; wait 1.5; show AchievementPopup; wait 2.3; show AchievementPopup; wait 3";
		string o = Host.Run(dir, play + "; show AchievementPopup");
		int first = o.IndexOf("Title \"Regular\" #FFFFFF, Description \"PLAY ENDLESS MODE 100 TIMES\"");
		int second = o.IndexOf("Title \"Clean finish\" #FFFFFF, Description \"LOSE WITH FEWER THAN 3 DOTS ON THE CIRCLE\"");
		Assert.True(first > 0 && first < o.IndexOf("> wait 2.3") && o.IndexOf("> wait 2.3") < second, o);
		Assert.Equal(2, o.Split("Sound: achievement").Length - 1);
		Assert.Contains("show: no active object named AchievementPopup", Host.After(o, "> wait 3"));
		// the next run: no popup again, and both stars are kept in the endless window
		o = Host.Run(dir, play + "; tap ResultMenu; wait 1; tap EndlessExpand; wait 1; tap AchievementsTab; wait 1; show EndlessWindow");
		Assert.DoesNotContain("Sound: achievement", o);
		string window = Host.After(o, "> show EndlessWindow");
		Assert.Contains("plays100: Star [stars/1]", window);
		Assert.Contains("gameover: Star [stars/1]", window);
		Assert.Equal(13, window.Split("Star [stars/0]").Length - 1);
	}
}
