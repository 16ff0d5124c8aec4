// The data in src/Resources (copied beside the tests) and the saves, read and written through DataController.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using SmartLocalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the same xUnit collection run one after another, not in parallel. That matters here
/// because these tests share DataController's static PlayerData and AnalyticsData, PlayerPrefs and
/// the LanguageManager language.
/// </summary>
[Collection("Engine")]
public class DataTests
{
	/// <summary>
	/// These are the language codes switched through in turn. Each must raise OnChangeLanguage once
	/// and give a value for every key collected.
	/// </summary>
	static readonly string[] Languages = { "en", "de", "pt", "fr", "es", "it", "sk", "ru", "cs" };

	/// <summary>
	/// For each pattern, the colour counts a circle layer may have. For example, Lines3x6x accepts
	/// 3 or 6 colours, so 4 fails "colour count". A pattern not in this table throws
	/// KeyNotFoundException and fails the test with an exception instead of a listed rule.
	/// </summary>
	static readonly Dictionary<Circle.Pattern, int[]> Fits = new Dictionary<Circle.Pattern, int[]>
	{
		{ Circle.Pattern.Standard, new[] { 1, 2, 3, 4, 6, 12 } }, { Circle.Pattern.Lines3x6x, new[] { 3, 6 } },
		{ Circle.Pattern.Lines4x8x, new[] { 4, 8 } }, { Circle.Pattern.Lines5x10x, new[] { 5, 10 } }, { Circle.Pattern.Lines6x12x, new[] { 6, 12 } },
	};

	// Every level as the game loads it: arcade 1..360, bonus_1 1..70 and endless -1.
	static IEnumerable<(string, Level)> Levels()
	{
		// Range(1, 360) plus -1 gives 361 arcade ids, all loaded with an empty folder prefix; with
		// the 70 bonus levels below, that is 431 levels checked.
		foreach (int n in Enumerable.Range(1, 360).Append(-1))
			yield return (n.ToString(), DataController.Load(n, ""));
		foreach (int n in Enumerable.Range(1, 70))
			yield return ("bonus_1/" + n, DataController.Load(n, "bonus_1/"));
	}

	[Fact]
	public void EveryLevelLoadsAndKeepsTheRules()
	{
		// Every broken rule is collected rather than asserted at once, so a single run reports all
		// bad levels together in the Assert.Empty message.
		List<string> bad = new List<string>();
		foreach ((string id, Level l) in Levels())
		{
			// The local function captures id, so each failure reads like "12: dots over 40".
			void Check(bool ok, string rule) { if (!ok) bad.Add(id + ": " + rule); }
			Check(l != null, "missing");
			// The remaining checks dereference l, so a missing level is reported once and then
			// skipped.
			if (l == null)
				continue;
			Circle c = l.circle;
			// An empty second layer is allowed. Otherwise its count must fit pattern2: with
			// Standard, 12 colours pass but 5 fail.
			Check(Fits[c.pattern].Contains(c.colorsLayer1.Count) && (c.colorsLayer2.Count == 0 || Fits[c.pattern2].Contains(c.colorsLayer2.Count)), "colour count");
			Check(l.throwDotColors.All(t => c.colorsLayer1.Contains(t) || c.colorsLayer2.Contains(t)), "throw colour not on the circle");
			// && binds tighter than ||, so either timeRotations is set, or rotations is non-empty
			// and the same length as seconds.
			Check(c.timeRotations || c.rotations.Count > 0 && c.rotations.Count == c.seconds.Count, "rotations/seconds");
			Check(!c.coverRotation.bRotate || c.coverRotation.speeds.Count > 0 && c.coverRotation.speeds.Count == c.coverRotation.times.Count, "cover speeds/times");
			Check(l.circleObstacles.All(o => o.speeds.Count > 0 && o.speeds.Count == o.times.Count), "circle obstacle speeds/times");
			// This counts the dots already on the circle plus those still to throw; 30 + 11 = 41
			// fails.
			Check(c.dots.Count + l.throwDotColors.Count <= 40, "dots over 40");
			Check(c.coverParts.Count <= 4 && c.obstacles.Count <= 2 && c.circleImgDecors.Count <= 4, "covers/obstacles/decors over the pools");
			Check(l.circleObstacles.Count <= 4 && l.circleObstacles.Sum(o => o.size) <= 24, "circle obstacles over the pool");
			// Only the ids yielded for the bonus folder start with "bonus", and those must use
			// timed rotations and carry a name key.
			Check(!id.StartsWith("bonus") || c.timeRotations && !string.IsNullOrEmpty(l.lvlNameKey), "bonus level without timeRotations or lvlNameKey");
			// The endless level, id -1, must start with an empty circle.
			Check(id != "-1" || c.dots.Count == 0, "endless start dots");
		}
		Assert.Empty(bad);
	}

	[Fact]
	public void EveryNamedKeyIsInEveryLanguage()
	{
		// The ?. skips levels that failed to load, since those are already reported by the test
		// above.
		HashSet<string> keys = new HashSet<string>(Levels().Select(x => x.Item2?.lvlNameKey).Where(k => !string.IsNullOrEmpty(k)));
		foreach (TutorialItem t in DataController.LoadTutorials().tutorials)
		{
			keys.Add(t.localizedKeyTextTitle);
			keys.Add(t.localizedKeyText);
		}
		string dir = AppContext.BaseDirectory;
		// This walks up from the test output directory until a folder holding src/Game.csproj is
		// found, so the scan reads the game's sources, not copies.
		while (!File.Exists(Path.Combine(dir, "src", "Game.csproj")))
			dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
		// The regex picks only string literals passed to GetTextValue( or assigned to
		// LocalizedKey, e.g. GetTextValue("Flags.UnlockBorder") adds Flags.UnlockBorder. Keys
		// built at run time are not found.
		foreach (string file in Directory.GetFiles(Path.Combine(dir, "src"), "*.cs"))
			foreach (Match m in Regex.Matches(File.ReadAllText(file), "(?:GetTextValue\\s*\\(|LocalizedKey\\s*=)\\s*\"([^\"]+)\""))
				keys.Add(m.Groups[1].Value);
		// This known key proves the directory walk and the regex found something, so an empty scan
		// cannot pass unnoticed.
		Assert.Contains("Flags.UnlockBorder", keys);

		List<string> missing = new List<string>();
		int loaded = 0;
		// Each OnChangeLanguage event is counted. The check below expects exactly one per
		// language, and the final switch back to "en" happens after unsubscribing, so it is not
		// counted.
		ChangeLanguageEventHandler count = m => loaded++;
		LanguageManager.Instance.OnChangeLanguage += count;
		foreach (string code in Languages)
		{
			LanguageManager.Instance.ChangeLanguage(code);
			// A null or empty text counts as missing and is listed as "code: key".
			missing.AddRange(keys.Where(k => string.IsNullOrEmpty(LanguageManager.Instance.GetTextValue(k))).Select(k => code + ": " + k));
		}
		LanguageManager.Instance.OnChangeLanguage -= count;
		// This puts the manager back to English so later tests do not run in the last language of
		// the list.
		LanguageManager.Instance.ChangeLanguage("en");
		Assert.Equal(Languages.Length, loaded);
		Assert.Empty(missing);
	}

	/// <summary>
	/// This compares every instance field, private ones included. Lists are compared element by
	/// element because List equality is by reference; other values use object.Equals, so a
	/// reference-type field without value equality fails even when its contents match.
	/// </summary>
	static void SameFields(object a, object b)
	{
		foreach (FieldInfo f in a.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
		{
			object x = f.GetValue(a), y = f.GetValue(b);
			if (x is IList)
				Assert.Equal(((IList)x).Cast<object>(), ((IList)y).Cast<object>());
			else
				Assert.True(Equals(x, y), f.Name + ": " + x + " became " + y);
		}
	}

	[Fact]
	public void PlayerAndAnalyticsKeepTheirValuesThroughASave()
	{
		TestUtil.Clear();
		DataController.LoadPlayer();
		DataController.LoadAnalytics();
		AnalyticsData a = DataController.AnalyticsData;
		// Each call changes a different field, so any field that the save or the load drops shows
		// up in SameFields below.
		a.IncreaseSession();
		a.IncreaseSession();
		a.IncreaseEndlessCount();
		a.IncreaseCurrentLevelPlayCount();
		a.IncreaseCurrentBonusPlayCount();
		a.IncreaseCurrentBonusPlayCount();
		PlayerData p = DataController.PlayerData;
		p.CheckTutorialAsSeen(11);
		p.IncreaseLevel();
		p.ToggleSounds();
		p.ToggleMusic();
		p.SetLanguage("de");
		p.IncreaseBonusLevel(0);
		p.SetTopScore(57);
		p.UnlockEndless();
		p.SetRateDialogSession();
		p.SetRated();
		p.VideoTimeStamp = 1234;
		p.EndlessPlayIncreaseCount();
		p.SetRemoveAds();

		// Loading again replaces the cached objects. NotSame then proves the comparison is against
		// values read back, not the same instances.
		DataController.LoadPlayer();
		DataController.LoadAnalytics();
		// This resets the language manager to English so the tests that follow start from it.
		LanguageManager.Instance.ChangeLanguage("en");
		Assert.NotSame(p, DataController.PlayerData);
		Assert.NotSame(a, DataController.AnalyticsData);
		SameFields(p, DataController.PlayerData);
		SameFields(a, DataController.AnalyticsData);
	}

	[Fact]
	public void SaveOfVersion18IsUpgradedButVersion19IsNot()
	{
		TestUtil.Clear();
		DataController.LoadPlayer();
		// From a cleared save, two increases are expected to read 3 under version 19, i.e. loading
		// a current save keeps the bonus progress.
		DataController.PlayerData.IncreaseBonusLevel(0);
		DataController.PlayerData.IncreaseBonusLevel(0);
		// Writing the version straight into PlayerPrefs makes the next load treat the stored
		// player as saved by that version.
		PlayerPrefs.SetInt(Keys.KEY_SAVEVERSION, 19);
		DataController.LoadPlayer();
		Assert.Equal(3, DataController.PlayerData.GetBonusLevel(0));

		PlayerPrefs.SetInt(Keys.KEY_SAVEVERSION, 18);
		DataController.LoadPlayer();
		// Under version 18 the load upgrades the save: bonus pack 0 is reset to level 1 with 70
		// levels.
		Assert.Equal(1, DataController.PlayerData.GetBonusLevel(0));
		Assert.Equal(70, DataController.PlayerData.GetBonusLevelSize(0));
		// the upgrade is saved, and the save marked as current
		DataController.LoadPlayer();
		Assert.Equal(1, DataController.PlayerData.GetBonusLevel(0));
		// The second load still reads 1, and the stored version now equals Common.BundleVersion,
		// so the upgrade was written back and is not applied again.
		Assert.Equal(Common.BundleVersion, PlayerPrefs.GetInt(Keys.KEY_SAVEVERSION));
	}
}
