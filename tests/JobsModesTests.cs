// Job tests for the game modes through the host: bonus, endless unlock, endless play and window, achievements, tutorials.
using System;
using System.Linq;
using Xunit;

[Collection("Engine")]
public class JobsModesTests
{
	// Taps on the game's tap area after each wait (found by trying waits; the seed fixes the frames).
	static string Taps(params double[] waits)
	{
		return string.Concat(waits.Select(w => "; wait " + w.ToString(System.Globalization.CultureInfo.InvariantCulture) + "; tap Tap"));
	}

	// The same with the frames from one tap's click to the next (a tap takes two frames).
	static string Gaps(params int[] frames)
	{
		return Taps(frames.Select(f => (f - 2) / 60.0).ToArray());
	}

	static string Repeat(string cmds, int n)
	{
		return string.Concat(Enumerable.Repeat(cmds, n));
	}

	// The text printed from the n-th (from 1) occurrence of marker up to end (by default the next command).
	static string Nth(string text, string marker, int n, string end = "\n> ")
	{
		int i = -1;
		for (int k = 0; k < n; k++)
		{
			i = text.IndexOf(marker, i + 1);
			Assert.True(i >= 0, "no " + marker + " #" + n + " in output:\n" + text);
		}
		int j = text.IndexOf(end, i + marker.Length);
		return j < 0 ? text.Substring(i) : text.Substring(i, j - i);
	}

	[Fact]
	public void Job7_BonusPlaysTheCurrentLevelAdvancesAndStopsAtBorders()
	{
		string dir = Host.Returning(p => { while (p.GetBonusLevel(0) < 5) p.IncreaseBonusLevel(0); });
		string o = Host.Run(dir, "tap PanelBonus; wait 0.5; show Bonus; tap BonusPlay" + Taps(3.83, 4.27, 3.4, 0.93, 2.1)
			+ "; wait 4; show ScreenResult; tap ResultPlay; wait 1; show Bonus; tap BonusPlay; wait 1; show BonusWindow; tap Bonus7; wait 0.5; show TextDialog");
		string page = Nth(o, "> show Bonus\n", 1);
		Assert.Contains("BonusPlay (button) [play_icon_bg/0]", page);
		Assert.Contains("LevelName \"Hills\" #FFFFFF, Progress \"5/70\"", page);
		Assert.Contains("Big \"Well done!\"", Nth(o, "> show ScreenResult", 1));
		// bonus 6 sits at the first border (arcade level 21 not reached): Next goes to the menu, Play opens the window
		page = Nth(o, "> show Bonus\n", 2);
		Assert.Contains("BonusPlay (button) [play_icon_bg/2]", page);
		Assert.Contains("Progress \"6/70\"", page);
		string win = Nth(o, "> show BonusWindow", 1);
		Assert.Contains("BonusTab (button) [tab_bg] #FFFFFF, Icon [icons/tab0] #FFFFFF, Label \"Levels\"", win);
		Assert.Contains("Bonus5 (button): Bg [level_buttons/1] #FFFFFF, Number \"5\"", win);
		Assert.Contains("Bonus6 (button): Bg [level_buttons/0] #FFFFFF, Lock [icons/19]", win);
		Assert.Contains("Border1 \"Reach level 1-21 to unlock\"", win);
		Assert.Contains("Title \"Level locked\"", Nth(o, "> show TextDialog", 1));

		// the last bonus level: a win keeps progress at 70
		dir = Host.Returning(p => { while (p.GetCurrentLevel() < 100) p.IncreaseLevel(); while (p.GetBonusLevel(0) < 70) p.IncreaseBonusLevel(0); });
		o = Host.Run(dir, "tap PanelBonus; wait 0.5; tap BonusPlay" + Taps(0.54, 2.7, 1.64, 0.77, 1.16, 1.2, 1.0, 0.7) + "; wait 4; tap ResultMenu; wait 1; show Bonus");
		Assert.Contains("Sound: win", o);
		Assert.Contains("LevelName \"Summit\" #FFFFFF, Progress \"70/70\"", Host.After(o, "> show Bonus"));
	}

	[Fact]
	public void Job8_EndlessUnlocksWithTheWinThatReachesItsLevel()
	{
		string dir = Host.Returning(p => { while (p.GetCurrentLevel() < GameConfig.ENDLESS_UNLOCK_LEVEL - 1) p.IncreaseLevel(); });
		string o = Host.Run(dir, "tap PanelEndless; wait 0.5; show Endless; tap EndlessPlay; wait 0.5; show TextDialog; tap TextOk; wait 0.5; tap PanelArcade; wait 0.5; tap ArcadePlay"
			+ Taps(0.95, 3.66, 3.1, 1.65, 5.19) + "; wait 4; tap ResultMenu; wait 1; show Controls; tap PanelEndless; wait 0.5; show Endless; wait 1.5; show Endless; show Controls; tap EndlessPlay; wait 1; show Hud");
		Assert.Contains("EndlessPlay (button) [play_icon_bg/2] #FFFFFF, Icon [icons/19]", Nth(o, "> show Endless\n", 1));
		string dialog = Nth(o, "> show TextDialog", 1);
		Assert.Contains("Title \"Endless mode\"", dialog);
		Assert.Contains("level 21 ", dialog);
		Assert.Contains("Sound: win", o);
		Assert.Contains("PanelEndless (button): Bg [panel_bg] #FFFFFF, Icon [icons/endless] #FFFFFF, Badge [notification]", Nth(o, "> show Controls", 1));
		Assert.Contains("Unlocked \"UNLOCKED!\"", Nth(o, "> show Endless\n", 2));
		string page = Nth(o, "> show Endless\n", 3);
		Assert.Contains("EndlessPlay (button) [play_icon_bg/4] #FFFFFF, Icon [icons/17]", page);
		Assert.Contains("Small \"Top score\"", page);
		Assert.DoesNotContain("Badge", Nth(o, "> show Controls", 2));
		Assert.Contains("TopScore \"Top score: 0\"", Host.After(o, "> show Hud"));
	}

	[Fact]
	public void Job9_EndlessThrowsJoinsRainbowAndScoreUntilAHit()
	{
		string dir = Host.Returning(p => p.UnlockEndless());
		string o = Host.Run(dir, "tap PanelEndless; wait 0.5; tap EndlessPlay; wait 1.5; tap TextOk; wait 0.5; show Dot19" + Repeat("; tap Tap; wait 0.5", 2)
			+ "; show Hud; tap Tap; wait 0.5; show Hud" + Repeat("; tap Tap; wait 0.5", 15) + "; show Hud; tap Tap; wait 0.5; show Hud; show Dot19; tap Tap; tap Tap; wait 3; show ScreenResult");
		Assert.Contains("Score \"2\"", Nth(o, "> show Hud", 1));
		// the third throw joins three of one colour: two dots fly in with the join sound, a point each
		Assert.Equal(2, Nth(o, "> tap Tap", 3, "> show").Split("Sound: pinJoin").Length - 1);
		Assert.Contains("Score \"5\"", Nth(o, "> show Hud", 2));
		// throw 19 is a rainbow dot: it joins its two neighbours and takes a neighbour's colour
		Assert.Contains("Dot19: Img [dots_colors]", Nth(o, "> show Dot19", 1));
		Assert.Contains("Score \"24\"", Nth(o, "> show Hud", 3));
		Assert.Equal(2, Nth(o, "> tap Tap", 19, "> show").Split("Sound: pinJoin").Length - 1);
		Assert.Contains("Score \"27\"", Nth(o, "> show Hud", 4));
		Assert.Contains("Dot19: Stick [dot_stick] #FFFFFF, Img [dots_white] #4CCC66", Nth(o, "> show Dot19", 2));
		// two quick taps: the second dot hits the first and the round ends
		Assert.Contains("Sound: circleLose", o);
		string result = Host.After(o, "> show ScreenResult");
		Assert.Contains("Big \"Score | 28\"", result);
		Assert.Contains("Small \"New top score! | 28\"", result);
	}

	[Fact]
	public void Job10_EndlessWindowPlacesThePlayerAndShowsStars()
	{
		string dir = Host.Returning(p => { p.UnlockEndless(); p.SetTopScore(260); });
		// a round lost with one dot on the circle unlocks "gameover"
		string o = Host.Run(dir, "tap PanelEndless; wait 0.5; tap EndlessPlay; wait 1; tap Tap; tap Tap; wait 3; tap ResultMenu; wait 1; tap EndlessExpand; wait 1; show EndlessWindow; tap AchievementsTab; wait 1; show EndlessWindow");
		string board = Nth(o, "> show EndlessWindow", 1);
		Assert.Contains("Rank4: Bg [row_bg] #FFFFFF, Position \"4.\" #FFFFFF, Avatar [avatars/1] #FFFFFF, Name \"CARLOS\" #FFFFFF, Score \"300\"", board);
		Assert.Contains("Rank5: Bg [row_bg] #CCCCCC, Position \"5.\" #FFFFFF, Avatar [avatars/9] #FFFFFF, Name \"You\" #FFFFFF, Score \"260\"", board);
		Assert.Contains("Rank6: Bg [row_bg] #FFFFFF, Position \"6.\" #FFFFFF, Avatar [avatars/2] #FFFFFF, Name \"NATHAN\" #FFFFFF, Score \"250\"", board);
		string achs = Nth(o, "> show EndlessWindow", 2);
		Assert.Contains("gameover: Star [stars/1] #FFFFFF, Title \"Clean finish\"", achs);
		Assert.Contains("score100: Star [stars/0] #FFFFFF, Title \"Rookie\" #FFFFFF, Description \"SCORE 100 POINTS\"", achs);
		Assert.Equal(14, achs.Split("Star [stars/0]").Length - 1);
	}

	[Fact]
	public void Job11_AchievementsPopUpOneAfterAnotherAndAreKept()
	{
		string dir = Host.Returning(p => { p.UnlockEndless(); p.SetTopScore(GameConfig.ENDLESS_TUTORIAL_POINTS + 1); });
		// seed 226: throws timed (by a throwaway planner) so that within 15 s the circle ends with four dots of four colours
		string play = "tap PanelEndless; wait 0.5; tap EndlessPlay; wait 0.5; tap Tap"
			+ Gaps(22, 22, 22, 32, 22, 32, 22, 399, 81, 22, 22, 32, 22, 32, 22, 22, 54, 32, 22, 32, 22);
		string o = Host.Run(dir, play + "; wait 1.4; show AchievementPopup; wait 2.3; show AchievementPopup; wait 2; show AchievementPopup", 226);
		Assert.Equal(2, o.Split("Sound: achievement").Length - 1);
		Assert.Contains("Title \"Mixed four\" #FFFFFF, Description \"HAVE EXACTLY 4 DOTS", Nth(o, "> show AchievementPopup", 1));
		Assert.Contains("Title \"Quick start\" #FFFFFF, Description \"HAVE 4 COLORS", Nth(o, "> show AchievementPopup", 2));
		Assert.Contains("show: no active object", Nth(o, "> show AchievementPopup", 3));
		// kept: the same round again unlocks nothing, and the window shows both stars
		o = Host.Run(dir, play + "; wait 1; tap Pause; wait 0.5; tap PauseMenu; wait 1; tap EndlessExpand; wait 1; tap AchievementsTab; wait 1; show AchievementsPage", 226);
		Assert.DoesNotContain("Sound: achievement", o);
		string page = Host.After(o, "> show AchievementsPage");
		Assert.Contains("different4: Star [stars/1]", page);
		Assert.Contains("colors4sec15: Star [stars/1]", page);
		Assert.Equal(13, page.Split("Star [stars/0]").Length - 1);
	}

	[Fact]
	public void Job14_TutorialsShowOnceAndEndlessOnlyUpToItsPoints()
	{
		string dir = Host.NewData();
		Host.Player(dir, p => { p.UnlockEndless(); p.SetTopScore(GameConfig.ENDLESS_TUTORIAL_POINTS); });
		// first run: level 1 with its tutorial; lost, then played again without it; endless with its tutorial
		string o = Host.Run(dir, "wait 1.5; show TextDialog; tap TextOk; wait 1; tap Tap; tap Tap; wait 3; tap ResultPlay; wait 1.5; show Dialogs; show Level; tap Pause; wait 0.5; tap PauseMenu; wait 1; tap PanelEndless; wait 0.5; tap EndlessPlay; wait 1.5; show TextDialog");
		Assert.Contains("Title \"Throw the dot\"", Nth(o, "> show TextDialog", 1));
		Assert.Contains("(nothing shown)", Nth(o, "> show Dialogs", 1));
		Assert.Contains("Level \"1-1\"", Nth(o, "> show Level", 1));
		Assert.Contains("Title \"Endless mode\"", Nth(o, "> show TextDialog", 2));
		Assert.Contains("Message \"Join three or more dots", Nth(o, "> show TextDialog", 2));
		Host.Player(dir, p => p.SetTopScore(GameConfig.ENDLESS_TUTORIAL_POINTS + 1));
		o = Host.Run(dir, "tap PanelEndless; wait 0.5; tap EndlessPlay; wait 1.5; show Dialogs; show Hud");
		Assert.Contains("(nothing shown)", Nth(o, "> show Dialogs", 1));
		Assert.Contains("TopScore \"Top score: 11\"", Host.After(o, "> show Hud"));
	}
}
