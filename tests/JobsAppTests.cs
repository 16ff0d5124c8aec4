// Job tests 12, 13, 15-19 (pause, settings, back and quit, saving, sound, button feedback, multiplayer parts), through the host.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("Engine")]
public class JobsAppTests
{
	// A first run: level 1's tutorial closed, then its three dots thrown (a win; the result shows 3.5 s later).
	const string Level1 = "wait 1; tap TextOk; wait 0.5; tap Tap; wait 1; tap Tap; wait 1; tap Tap";

	// What the n-th (from 0) run of a command printed, its own line first.
	static string Step(string output, string command, int n = 0)
	{
		return Regex.Split(output, "^> ", RegexOptions.Multiline).Where(s => s.StartsWith(command + "\n")).ElementAt(n);
	}

	static void SetSaveVersion(string dir, int version)
	{
		string file = Path.Combine(dir, "PlayerPrefs.json");
		File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), "\"keverzin\": \\d+", "\"keverzin\": " + version));
	}

	[Fact]
	public void PauseStopsTheGameContinueResumesMenuLeaves()
	{
		string o = Host.Run(Host.NewData(), "wait 1; tap TextOk; wait 0.5; tap Pause; wait 0.5; show Dialogs; tap Tap; tap Continue; wait 0.5; tap Tap; "
			+ "back; wait 0.5; show Dialogs; tap PauseMenu; wait 1.5; show");
		Assert.Contains("PauseMenu (button)", Step(o, "show Dialogs"));
		Assert.DoesNotContain("Sound: pin", Step(o, "tap Tap"));
		Assert.Contains("Sound: pin", Step(o, "tap Tap", 1));
		Assert.Contains("Continue (button)", Step(o, "show Dialogs", 1));
		Assert.Contains("ArcadePlay (button)", Step(o, "show"));
		Assert.DoesNotContain("ScreenGameplay", Step(o, "show"));
	}

	[Fact]
	public void SettingsFromResultAndMenu()
	{
		string o = Host.Run(Host.NewData(), Level1 + "; wait 3.5; tap ResultSettings; wait 0.5; tap LangLeft; wait 0.3; show; tap About; wait 0.8; show TextDialog; "
			+ "tap TextOk; wait 0.8; tap SettingsClose; wait 0.5; tap ResultMenu; wait 1.5; tap Settings; wait 0.5; tap Sound; tap Music; tap LangRight; wait 0.3; "
			+ "show SettingsDialog; tap Instructions; wait 0.8; show TextDialog; tap TextOk; wait 0.8; tap SettingsClose; wait 0.4; show ArcadeWindow; wait 1; show ArcadeWindow");
		// left of English is Czech: the result screen's texts change in place
		string s = Step(o, "show");
		Assert.Contains("Language [language/cz]", s);
		Assert.Contains("Big \"Výborně!\"", s);
		Assert.Contains("Message \"Hra o tečkách a barvách. |", Step(o, "show TextDialog"));
		Assert.Contains("Verze 20", Step(o, "show TextDialog"));
		// sound off: the music toggle's click is silent; both show their off marks; right of Czech is English
		Assert.Contains("Sound: button", Step(o, "tap Sound"));
		Assert.DoesNotContain("Sound:", Step(o, "tap Music"));
		s = Step(o, "show SettingsDialog");
		Assert.Contains("Label \"Sound\" #FFFFFF, Off [icons/off]", s);
		Assert.Contains("Label \"Music\" #FFFFFF, Off [icons/off]", s);
		Assert.Contains("Language [language/en]", s);
		Assert.Contains("Message \"Tap the screen to throw a dot", Step(o, "show TextDialog", 1));
		// the menu is rebuilt once the dialog closes: texts set by code follow the new language
		Assert.Contains("Stage \"Etapa 1\"", Step(o, "show ArcadeWindow"));
		Assert.Contains("Stage \"Stage 1\"", Step(o, "show ArcadeWindow", 1));
	}

	[Fact]
	public void BackClosesWindowsAndDialogsThenAsksToQuit()
	{
		string o = Host.Run(Host.Returning(), "wait 1; tap ArcadeExpand; wait 1; back; wait 1; show ArcadeWindow; tap Settings; wait 0.5; back; wait 0.5; show Dialogs; "
			+ "back; wait 0.5; show Dialogs; tap No; wait 0.5; back; wait 0.5; tap Yes; wait 1; show; tap Settings");
		Assert.Contains("Icon [icons/down]", Step(o, "show ArcadeWindow"));
		Assert.Contains("(nothing shown)", Step(o, "show Dialogs"));
		Assert.Contains("Message \"Do you really want to quit the game?\"", Step(o, "show Dialogs", 1));
		string end = Host.After(o, "> tap Yes");
		Assert.Contains("Log: QUIT APP", end);
		Assert.DoesNotContain("> show", end);
	}

	[Fact]
	public void SaveLastsAcrossRunsAndOldSavesAreUpgraded()
	{
		string dir = Host.NewData();
		// run 1 wins level 1 and turns sound, music off and German on; run 2 loses endless at once (new top score 1, achievement)
		Host.Run(dir, Level1 + "; wait 3.5; tap ResultSettings; wait 0.5; tap Sound; tap Music; tap LangRight; wait 0.5");
		Host.Player(dir, p => { p.UnlockEndless(); for (int i = 0; i < 4; i++) p.IncreaseBonusLevel(0); });
		Host.Run(dir, "wait 1; tap PanelEndless; wait 1; tap EndlessPlay; wait 1.5; tap TextOk; wait 0.5; tap Tap; tap Tap; wait 3");
		// version 19 keeps the bonus progress
		SetSaveVersion(dir, 19);
		string o = Host.Run(dir, "wait 1; show; tap PanelEndless; wait 1; tap EndlessExpand; wait 1; tap AchievementsTab; wait 1; show Endless; "
			+ "tap EndlessExpand; wait 1; tap PanelBonus; wait 1; show BonusWindow; tap Settings; wait 0.5; show SettingsDialog");
		Assert.DoesNotContain("Sound:", o);
		Assert.Contains("Closed: Stage \"Stufe 1\" #FFFFFF, Progress \"2/60\"", Step(o, "show"));
		Assert.Contains("TopScore \"1\"", Step(o, "show Endless"));
		Assert.Contains("gameover: Star [stars/1]", Step(o, "show Endless"));
		Assert.Contains("Progress \"5/70\"", Step(o, "show BonusWindow"));
		Assert.Contains("Label \"Musik\" #FFFFFF, Off [icons/off]", Step(o, "show SettingsDialog"));
		Assert.Contains("Label \"Töne\" #FFFFFF, Off [icons/off]", Step(o, "show SettingsDialog"));
		// a save older than 19 starts the bonus again
		SetSaveVersion(dir, 18);
		o = Host.Run(dir, "wait 1; tap PanelBonus; wait 1; show BonusWindow");
		Assert.Contains("Progress \"1/70\"", o);
		Assert.Contains("\"keverzin\": 20", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.json")));
	}

	[Fact]
	public void SoundsOnlyWhenOnMusicFadesStopsAndResumes()
	{
		string o = Host.Run(Host.NewData(), Level1 + "; wait 2; pause; resume; wait 0.5; wait 1.5; pause; resume; tap ResultSettings; wait 0.5; tap Music; tap Music; "
			+ "tap Sound; tap SettingsClose; wait 0.5; tap ResultPlay; wait 1.5; tap TextOk; wait 0.5; tap Tap; tap Tap; wait 3; show");
		Assert.Contains("Sound: pin", Step(o, "tap Tap"));
		Assert.Contains("Sound: win", Step(o, "wait 2"));
		// while the win fades the music it is not restarted; it plays again when the fade ends
		Assert.DoesNotContain("Sound: music", Step(o, "resume") + Step(o, "wait 0.5", 1));
		Assert.Contains("Sound: music", Step(o, "wait 1.5"));
		Assert.Contains("Sound: music", Step(o, "resume", 1));
		// music off stops it, so turning it on starts it again
		Assert.Contains("Sound: music", Step(o, "tap Music", 1));
		// sound off: level 2 is lost without a sound
		Assert.Contains("Level \"1-2\"", Step(o, "show"));
		Assert.Contains("Big \"Missed!\"", Step(o, "show"));
		Assert.DoesNotContain("Sound:", Host.After(o, "> tap SettingsClose"));
	}

	[Fact]
	public void ButtonFeedbackTransitionsAndFps()
	{
		// Settings is pressed on the frame the menu hides, so the release never reaches it: it keeps its pressed sprite.
		string o = Host.Run(Host.Returning(), "wait 1; tap PanelArcade; show Controls; wait 0.2; show Controls; tap ArcadeExpand; wait 0.1; show ArcadeWindow; back; wait 1; "
			+ "tap ArcadePlay; wait 0.2667; tap Settings; wait 0.1; show ScreenGameplay; wait 1; back; wait 0.5; back; wait 0.5; tap PauseMenu; wait 0.6; show ScreenMain; "
			+ "tap PanelArcade; wait 0.5; show");
		Assert.Matches("PanelArcade \\(button\\): Bg \\[panel_bg\\] #F[0-9A-E]", Step(o, "show Controls"));
		Assert.Contains("PanelArcade (button): Bg [panel_bg] #FFFFFF", Step(o, "show Controls", 1));
		// the window's closed layout fades out, the game screen's flash fades, the menu's window fades in again
		Assert.Matches("Stage \"Stage 1\" #FFFFFF[0-9A-F]{2}", Step(o, "show ArcadeWindow"));
		Assert.Matches("Flash \\[white\\] #FFFFFF[0-9A-F]{2}", Step(o, "show ScreenGameplay"));
		string s = Step(o, "show ScreenMain");
		Assert.Contains("Settings (button) [icons/settings_pressed]", s);
		Assert.Matches("Stage \"Stage 1\" #FFFFFF[0-9A-F]{2}", s);
		s = Step(o, "show");
		Assert.Contains("Settings (button) [icons/settings] #FFFFFF", s);
		Assert.Contains("Stage \"Stage 1\" #FFFFFF,", s);
		Assert.Contains("GUI: 16.7 ms (60 fps)", s);
	}

	[Fact]
	public void MultiplayerWindowTabsAndNameInput()
	{
		string o = Host.Run(Host.Returning(), "wait 1; show Multiplayer; activate Multiplayer; tap MultiplayerExpand; wait 1; show MultiplayerWindow; tap MultiplayerTab; wait 0.5; "
			+ "show MultiplayerWindow; tap MultiplayerExpand; wait 1; show MultiplayerWindow; type abc; tap NameInput; type a!b; show NameInput; tap NameInput; type Jo hn!42; show NameInput");
		Assert.Contains("no active object named Multiplayer", Step(o, "show Multiplayer"));
		Assert.Contains("RankingTab (button) [tab_bg] #FFFFFF, Icon [icons/tab0] #FFFFFF, Label \"Ranking\"", Step(o, "show MultiplayerWindow"));
		string s = Step(o, "show MultiplayerWindow", 1);
		Assert.Contains("RankingPage2", s);
		Assert.Contains("MultiplayerTab (button) [tab_bg] #FFFFFF, Icon [icons/tab1] #FFFFFF, Label \"Multiplayer\"", s);
		Assert.DoesNotContain("Label \"Ranking\"", s);
		Assert.Contains("Closed: Title \"Multiplayer\"", Step(o, "show MultiplayerWindow", 2));
		Assert.Contains("no on-screen keyboard is open", Step(o, "type abc"));
		Assert.Contains("NameInput (button): Invalid [input_invalid] #FFFFFF, Text \"ab\"", Step(o, "show NameInput"));
		Assert.Contains("NameInput (button): Valid [input_valid] #FFFFFF, Text \"John42\"", Step(o, "show NameInput", 1));
	}
}
