// Jobs 1-6 (start, main menu pages, arcade play, result screen, arcade map, game completion) played through the host.
using System;
using Xunit;

[Collection("Engine")]
public class JobsArcadeTests
{
	// Level 1 won by three spaced taps; level 2 (green then red half, after its tutorial's OK) won with these waits (found by trial, seed 1).
	const string Win1 = "tap Tap; wait 1; tap Tap; wait 1; tap Tap; wait 5";
	const string Win2 = "wait 0.75; tap Tap; wait 0.58; tap Tap; wait 1.85; tap Tap; wait 0.58; tap Tap; wait 5";

	// A save after a first run, at arcade level `level`, changed further by `more`.
	static string Save(int level, Action<PlayerData> more = null)
	{
		return Host.Returning(p =>
		{
			while (p.GetCurrentLevel() < level)
				p.IncreaseLevel();
			more?.Invoke(p);
		});
	}

	// The outputs of the script's shows, in order (index 1 is the first).
	static string[] Shows(string d, string script)
	{
		return Host.Run(d, script).Replace("\r", "").Split("> show");
	}

	[Fact]
	public void Job1_FirstRunPlaysLevel1WithTutorial_LaterRunOpensArcadePage()
	{
		// The green circle (colour 2 of GameColors.json) and the English tutorial text show that the data loaded.
		string d = Host.NewData();
		string s = Shows(d, "wait 1.5; show")[1];
		Assert.Contains("Level \"1-1\"", s);
		Assert.Contains("Part1 [circle_part_12] #4CCC66", s);
		Assert.Contains("Title \"Throw the dot\"", s);
		Assert.Contains("Message \"Tap to throw a dot. It must land on the part of the circle with its own color.\"", s);
		Assert.DoesNotContain("ScreenMain", s);
		s = Shows(d, "wait 1.5; show")[1];
		Assert.Contains("Closed: Stage \"Stage 1\" #FFFFFF, Progress \"1/60\"", s);
		Assert.Contains("ArcadePlay (button)", s);
		Assert.DoesNotContain("ScreenGameplay", s);
	}

	[Fact]
	public void Job2_SwipesAndPanelMovePages_BadgeClearsWhenItsPageOpens()
	{
		// Bonus level 6 (a border) before level 21 blocks the bonus; reaching 21 frees it and the Bonus badge shows once.
		string d = Save(1, p => { for (int i = 0; i < 5; i++) p.IncreaseBonusLevel(0); });
		Host.Run(d, "wait 0.5");
		Host.Player(d, p => { while (p.GetCurrentLevel() < 21) p.IncreaseLevel(); });
		string[] s = Shows(d, "wait 1; show Controls; swipe left; wait 1; show SubScreens; show Controls; swipe right; wait 1; show SubScreens; "
			+ "tap PanelEndless; wait 1; show SubScreens; show Controls");
		Assert.Contains("PanelBonus (button): Bg [panel_bg] #FFFFFF, Icon [icons/bonus] #FFFFFF, Badge [notification]", s[1]);
		Assert.Contains("Title \"Bonus\"", s[2]);
		Assert.DoesNotContain("Title \"Arcade\"", s[2]);
		Assert.DoesNotContain("Badge", s[3]);
		Assert.Contains("Label \"Bonus\"", s[3]);
		Assert.Contains("Title \"Arcade\"", s[4]);
		Assert.Contains("Title \"Endless\"", s[5]);
		Assert.Contains("PanelEndless (button): Bg [panel_bg] #FFFFFF, Icon [icons/endless] #FFFFFF, Label \"Endless\"", s[6]);
	}

	[Fact]
	public void Job3_PlayThrowsDots_OwnColourWins_HitOrWrongColourLoses()
	{
		// First run: level 1's tutorial, then two quick taps (the second dot hits the first); Play again wins; level 2: a green dot on red.
		string[] s = Shows(Host.NewData(), "wait 1.5; tap TextOk; wait 0.5; tap Tap; tap Tap; wait 3; show Panel; tap ResultMenu; wait 1.5; show ArcadeWindow; "
			+ "tap ArcadePlay; wait 1.5; " + Win1 + "; show Panel; tap ResultMenu; wait 1.5; show ArcadeWindow; "
			+ "tap ArcadePlay; wait 1.5; tap TextOk; wait 4.5; tap Tap; wait 3; show Panel; tap ResultMenu; wait 1.5; show ArcadeWindow");
		Assert.Contains("Level \"1-1\" #FFFFFF\nBig \"Missed!\"", s[1]);
		Assert.Contains("Progress \"1/60\"", s[2]);
		Assert.Equal(4, s[2].Split("Sound: pin").Length);
		Assert.Contains("Level \"1-1\" #FFFFFF\nBig \"Well done!\"", s[3]);
		Assert.Contains("Progress \"2/60\"", s[4]);
		Assert.Contains("Level \"1-2\" #FFFFFF\nBig \"Missed!\"", s[5]);
		Assert.Contains("Progress \"2/60\"", s[6]);
	}

	[Fact]
	public void Job4_ResultNextRetryMenu_EndlessScoreAndRecord()
	{
		// Level 2 won, Next plays 1-3; a dot thrown at once loses it, Retry plays 1-3 again, Menu goes back.
		string d = Save(2);
		string[] s = Shows(d, "wait 1; tap ArcadePlay; wait 1.5; tap TextOk; " + Win2 + "; show Panel; tap ResultPlay; wait 1.5; show Hud; "
			+ "tap Tap; wait 3; show ScreenResult; tap ResultPlay; wait 1.5; show Hud; tap Tap; wait 3; tap ResultMenu; wait 1.5; show ArcadeWindow");
		Assert.Contains("Big \"Well done!\" #FFFFFF\nSmall \"Next level\"", s[1]);
		Assert.Contains("Level \"1-3\" #FFFFFF\nPause (button)", s[2]);
		Assert.Contains("Big \"Missed!\" #FFFFFF\n  Small \"Try again\"", s[3]);
		Assert.Contains("ResultPlay (button) [play_icon_bg/1] #FFFFFF, Icon [icons/12]", s[3]);
		Assert.Contains("Level \"1-3\" #FFFFFF\nPause (button)", s[4]);
		Assert.Contains("Progress \"3/60\"", s[5]);
		// Endless (unlocked at level 21): four dots land (one join), the fifth hits: a new top score;
		// Retry, a hit after one dot: the old top score stays.
		Host.Player(d, p =>
		{
			while (p.GetCurrentLevel() < GameConfig.ENDLESS_UNLOCK_LEVEL)
				p.IncreaseLevel();
			p.UnlockEndless();
		});
		s = Shows(d, "wait 1; tap PanelEndless; wait 1; tap EndlessPlay; wait 1.5; tap TextOk; wait 0.5; tap Tap; wait 0.7; tap Tap; wait 0.7; tap Tap; wait 0.7; "
			+ "tap Tap; tap Tap; wait 3; show Panel; tap ResultPlay; wait 1.5; tap TextOk; wait 0.5; tap Tap; tap Tap; wait 3; show Panel");
		Assert.Contains("Level \"Endless\" #FFFFFF\nBig \"Score | 6\" #FFFFFF\nSmall \"New top score! | 6\"", s[1]);
		Assert.Contains("Big \"Score | 1\" #FFFFFF\nSmall \"Top score | 6\"", s[2]);
	}

	[Fact]
	public void Job5_ArcadeMapShowsStagesByWheel_OpenLevelPlays_LockedOneShowsDialog()
	{
		// At level 62 the map opens on stage 2 (a second tap while it opens is ignored); Prev shows stage 1 (all done),
		// Next twice stage 3 (all locked).
		string[] s = Shows(Save(62), "wait 1; tap ArcadeExpand; tap ArcadeExpand; wait 1; show StagePages; tap StagePrev; wait 1; show StagePages; tap StageNext; wait 1; "
			+ "tap StageNext; wait 1; show StagePages; tap Level1b; wait 1; show Dialogs; tap TextOk; wait 0.5; tap ArcadeExpand; wait 1; show ArcadeWindow; "
			+ "tap ArcadeExpand; wait 1; tap StagePrev; wait 1; tap Level5b; wait 1.5; show ScreenGameplay");
		Assert.Contains("Level1 (button): Bg [level_buttons/1] #FFFFFF, Number \"1\"", s[1]);
		Assert.Contains("Level2 (button): Bg [level_buttons/2] #FFFFFF, Number \"2\"", s[1]);
		Assert.Contains("Level3 (button): Bg [level_buttons/0] #FFFFFF, Lock [icons/19]", s[1]);
		Assert.Contains("Sound: wheel", s[2]);
		Assert.Contains("Level60b (button): Bg [level_buttons/1] #FFFFFF, Number \"60\"", s[2]);
		Assert.DoesNotContain("StagePage1", s[2]);
		Assert.Contains("Level1b (button): Bg [level_buttons/0] #FFFFFF, Lock [icons/19]", s[3]);
		Assert.DoesNotContain("level_buttons/1", s[3]);
		Assert.Contains("Title \"Level locked\"", s[4]);
		Assert.Contains("Closed: Stage \"Stage 2\" #FFFFFF, Progress \"2/60\"", s[5]);
		Assert.DoesNotContain("StagePages", s[5]);
		Assert.Contains("Level \"1-5\"", s[6]);
	}

	[Fact]
	public void Job6_WinningLevel360ShowsGameCompletedThenComingSoon()
	{
		// Each of the eight taps lands on its own colour (waits found by trial for Levels/360.json, seed 1).
		string[] s = Shows(Save(360), "wait 1; tap ArcadePlay; wait 1; tap Tap; wait 1.37; tap Tap; wait 0.82; tap Tap; wait 1.37; tap Tap; wait 1.2; tap Tap; "
			+ "wait 1.37; tap Tap; wait 0.82; tap Tap; wait 1.37; tap Tap; wait 6; show ScreenResult; tap ResultPlay; wait 2; show");
		Assert.Contains("Level \"Congratulations!\" #FFFFFF\n  Big \"Game\" #FFFFFF\n  Small \"Completed!\"", s[1]);
		Assert.Contains("ResultPlay (button) [play_icon_bg/0] #FFFFFF, Icon [icons/1]", s[1]);
		Assert.Contains("Closed: Stage \"Stage 6\" #FFFFFF, Progress \"60/60\"", s[2]);
		Assert.Contains("Title \"Coming soon\"", s[2]);
		Assert.DoesNotContain("ScreenResult", s[2]);
	}
}
