// Game rules that need no data files.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds circles, dots and other components straight in code and checks their rules without data
/// files; the "Engine" collection keeps these tests from running in parallel with other tests in
/// that collection.
/// </summary>
[Collection("Engine")]
public class RulesTests
{
	// A circle wired as the scene has it: colour items of every pattern under the turning rotationParent.
	static CircleControl BuildCircle(GameObject root, out GameObject rot)
	{
		// GameColors is static and shared, so it must be set before any colour item is created.
		DataController.GameColors = TestUtil.Colors();
		CircleControl circle = TestUtil.Go("Circle", root).AddComponent<CircleControl>();
		rot = TestUtil.Go("Rotation", circle.gameObject);
		CircleColorsControl colors = TestUtil.Go("Colors", rot).AddComponent<CircleColorsControl>();
		CoverControl cover = TestUtil.Go("Cover", circle.gameObject).AddComponent<CoverControl>();
		// Empty arrays give the cover and the decors something to loop over without any child
		// objects.
		TestUtil.Set(cover, "coverObjs", new GameObject[0]);
		CircleDecorsController decors = TestUtil.Go("Decors", colors.gameObject).AddComponent<CircleDecorsController>();
		TestUtil.Set(decors, "sprites", new tk2dSprite[0]);
		TestUtil.Set(colors, "decorsController", decors);
		// The three arrays run in parallel: field i gets items of type i with parts[i] sprites
		// each, so "itemLines4x" holds CCItem4Lines items with 8 parts.
		string[] fields = { "itemCircle", "itemLines3x", "itemLines4x", "itemLines5x", "itemLines6x" };
		Type[] types = { typeof(CCItemSlice), typeof(CCItem3Lines), typeof(CCItem4Lines), typeof(CCItem5Lines), typeof(CCItem6Lines) };
		int[] parts = { 12, 6, 8, 10, 12 };
		for (int i = 0; i < fields.Length; i++)
		{
			// Each pattern field holds two items, each with its own set of part sprites.
			CircleColorsItem[] items = new CircleColorsItem[2];
			for (int j = 0; j < 2; j++)
			{
				GameObject g = TestUtil.Go(fields[i], colors.gameObject);
				items[j] = (CircleColorsItem)g.AddComponent(types[i]);
				TestUtil.Set(items[j], "sprites", Enumerable.Range(0, parts[i]).Select(k => TestUtil.Go("Part", g).AddComponent<tk2dSprite>()).ToArray());
			}
			TestUtil.Set(colors, fields[i], items);
		}
		// TestUtil.Set takes name and value pairs; the dots parent sits under the turning Rotation
		// object, so landed dots turn with the colours.
		TestUtil.Set(circle, "rotationParent", rot, "dotsParent", TestUtil.Go("Dots", rot), "colorsController", colors, "coverController", cover,
			"sprShine", TestUtil.Go("Shine", circle.gameObject).AddComponent<tk2dSprite>(), "sprBg", TestUtil.Go("Bg", circle.gameObject).AddComponent<tk2dSprite>());
		return circle;
	}

	/// <summary>
	/// A dot with a 2D circle collider plus the stick, image and number parts that GameDot's fields
	/// point at.
	/// </summary>
	static GameDot NewDot(GameObject parent)
	{
		GameObject g = TestUtil.Go("Dot", parent);
		g.AddComponent<CircleCollider2D>();
		GameDot d = g.AddComponent<GameDot>();
		TestUtil.Set(d, "stick", TestUtil.Go("Stick", g), "imgDot", TestUtil.Go("Img", g).AddComponent<tk2dSprite>(), "textNumber", TestUtil.Go("Text", g).AddComponent<TextMeshPro>());
		return d;
	}

	/// <summary>
	/// A definition with colours 0 to colors-1 on layer 1 and a single 45 degree rotation step of 1
	/// second.
	/// </summary>
	static Circle Def(Circle.Pattern pattern, int colors, float rotDiff)
	{
		Circle c = new Circle { pattern = pattern, colorRottDiff = rotDiff };
		c.colorsLayer1.AddRange(Enumerable.Range(0, colors));
		c.rotations.Add(45f);
		c.seconds.Add(1f);
		return c;
	}

	[Fact]
	public void CheckJoinNeedsARunOfThreeOrARainbowBetweenTwo()
	{
		GameObject root = new GameObject("Root");
		// While the root is inactive, Unity holds back Awake and OnEnable of the added components
		// until every field has been set.
		root.SetActive(false);
		CircleControl circle = BuildCircle(root, out GameObject rot);
		GameObject pool = TestUtil.Go("Pool", root);
		// Each Join call dequeues its dots and never returns them: the calls below use 27 of these
		// 28.
		Queue<GameDot> dots = new Queue<GameDot>(Enumerable.Range(0, 28).Select(i => NewDot(pool)));
		root.SetActive(true);

		// Lands dots (degrees, colour pairs) as throws on the turned circle, checks the join on one of them
		// and counts the dots that then reach the target.
		(bool, int) Join(int target, params int[] degCol)
		{
			// Re-initialising with an empty dot list starts each case on a bare circle.
			circle.Init(Def(Circle.Pattern.Standard, 1, 0f), new List<GameDot>());
			List<GameDot> placed = new List<GameDot>();
			int moved = 0;
			for (int i = 0; i < degCol.Length; i += 2)
			{
				GameDot d = dots.Dequeue();
				// Turning the parent by minus the angle before each landing at the same world
				// point (0, -2.4) spaces the dots by the given degrees.
				rot.transform.rotation = Quaternion.Euler(0f, 0f, -degCol[i]);
				// Colour -2 is the rainbow dot, the same value the palette test counts.
				d.Init(degCol[i + 1], false, string.Empty, 0f);
				d.transform.position = new Vector3(0f, -2.4f, 0f);
				// Only ConnectComplete counts, so moved is the number of dots that finished flying
				// to the target.
				d.OnDotAction += (x, a, c, p) => { if (a == GameDot.ActionType.ConnectComplete) moved++; };
				circle.AddDotEndless(d);
				placed.Add(d);
			}
			bool joined = circle.CheckJoin(placed[target]);
			// Sixty frames give the joining dots time to arrive before the count is read.
			for (int f = 0; f < 60; f++)
			{
				Engine.Frame();
			}
			return (joined, moved);
		}

		// In the first case, red dots at 10, 30 and 50 with the middle one as target join, and the
		// other two move in; with blue at 50 the target keeps only one red neighbour, a pair, so
		// nothing moves.
		const int R = 6, B = 3, G = 2;
		Assert.Equal((true, 2), Join(1, 10, R, 30, R, 50, R));                   // a run of three
		Assert.Equal((true, 2), Join(0, 350, R, 10, R, 30, R, 200, B));          // on over 0 degrees
		Assert.Equal((true, 2), Join(0, 10, R, 50, B, 350, R, 330, R));          // and back over 0 degrees
		Assert.Equal((false, 0), Join(1, 10, R, 30, R, 50, B, 200, G));          // a mismatching neighbour leaves only a pair
		Assert.Equal((false, 0), Join(1, 10, R, 30, R));                         // too few dots
		Assert.Equal((true, 2), Join(2, 10, R, 25, R, 30, -2, 40, B, 50, B));    // rainbow: one neighbour each side
		// The rainbow at 30 has red 5 degrees away (25) and blue 10 away (40), so red is taken.
		Assert.Equal(R, circle.GetTargetRainbowColor());                         // the nearer neighbour's colour,
		Join(2, 10, R, 20, R, 30, -2, 35, B, 50, B);
		// Now blue at 35 is 5 away and red at 20 is 10 away, so blue is taken.
		Assert.Equal(B, circle.GetTargetRainbowColor());                         // on either side
		UnityEngine.Object.DestroyImmediate(root);
	}

	// "angle:colour index" pairs: the colour under the circle's bottom when the colour item is turned to that angle.
	[Theory]
	[InlineData(Circle.Pattern.Standard, 6, "10:0 59:0 61:1 119:1 121:2 239:3 241:4 299:4 301:5 359:5")]
	[InlineData(Circle.Pattern.Lines3x6x, 3, "69:0 71:1 109:1 111:2 249:2 251:1 289:1 291:0")]
	[InlineData(Circle.Pattern.Lines3x6x, 6, "69:0 71:2 109:2 111:4 179:4 181:5 249:5 251:3 289:3 291:1")]
	[InlineData(Circle.Pattern.Lines4x8x, 4, "56:0 58:1 89:1 91:2 122:2 124:3 236:3 238:2 269:2 271:1 302:1 304:0")]
	[InlineData(Circle.Pattern.Lines4x8x, 8, "56:0 58:2 89:2 91:4 122:4 124:6 179:6 181:7 236:7 238:5 269:5 271:3 302:3 304:1")]
	[InlineData(Circle.Pattern.Lines5x10x, 5, "52:0 54:1 77:1 79:2 101:2 103:3 126:3 128:4 232:4 234:3 257:3 259:2 281:2 283:1 306:1 308:0")]
	[InlineData(Circle.Pattern.Lines5x10x, 10, "52:0 54:2 77:2 79:4 101:4 103:6 126:6 128:8 179:8 181:9 232:9 234:7 257:7 259:5 281:5 283:3 306:3 308:1")]
	[InlineData(Circle.Pattern.Lines6x12x, 6, "47:0 49:1 69:1 71:2 89:2 91:3 109:3 111:4 131:4 133:5 227:5 229:4 249:4 251:3 269:3 271:2 289:2 291:1 311:1 313:0")]
	[InlineData(Circle.Pattern.Lines6x12x, 12, "47:0 49:2 69:2 71:4 89:4 91:6 109:6 111:8 131:8 133:10 179:10 181:11 227:11 229:9 249:9 251:7 269:7 271:5 289:5 291:3 311:3 313:1")]
	public void ColourBandsFollowTheTurnedCircle(Circle.Pattern pattern, int colors, string cases)
	{
		GameObject root = new GameObject("Root");
		root.SetActive(false);
		CircleControl circle = BuildCircle(root, out GameObject rot);
		root.SetActive(true);
		// The definition carries a colour offset of 200, so the parent is turned to angle - 200
		// below to put the colour item at the listed angle.
		circle.Init(Def(pattern, colors, 200f), new List<GameDot>());
		// Each pair sits one degree either side of a band edge; for Standard with 6 colours the
		// bands are 60 degrees wide, so 59 gives 0 and 61 gives 1.
		foreach (string c in cases.Split(' '))
		{
			int angle = int.Parse(c.Split(':')[0]);
			rot.transform.rotation = Quaternion.Euler(0f, 0f, angle - 200f);
			// For line patterns with n colours the index climbs to the middle and falls back on
			// the other side; with 2n, one half takes the even indices, the other the odd ones,
			// split across 180 degrees.
			Assert.True(int.Parse(c.Split(':')[1]) == circle.GetCurrentColor(), pattern + " " + colors + " at " + angle);
		}
		UnityEngine.Object.DestroyImmediate(root);
	}

	[Fact]
	public void BonusProgressStopsAtTheStageSize()
	{
		// A new player starts at bonus level 1, so each of the 69 increases returns true until 70,
		// and the 70th returns false and leaves 70.
		PlayerData p = TestUtil.NewPlayer();
		for (int level = 2; level <= 70; level++)
		{
			Assert.True(p.IncreaseBonusLevel(0));
			Assert.Equal(level, p.GetBonusLevel(0));
		}
		Assert.False(p.IncreaseBonusLevel(0));
		Assert.Equal(70, p.GetBonusLevel(0));
	}

	[Fact]
	public void BonusIsBlockedAtABorderUntilItsArcadeLevel()
	{
		PlayerData p = TestUtil.NewPlayer();
		// The flag is cleared first so that setting it to 1 can be seen when a border blocks the
		// bonus.
		PlayerPrefs.SetInt(Keys.KEY_NOT_BONUS, 0);
		// For each of the first two borders: playable one level before it, blocked on reaching it
		// while arcade progress is one level short, and free again after one more arcade level.
		for (int k = 0; k < 2; k++)
		{
			while (p.GetBonusLevel(0) < HorizontalBonusLevelItem.borders[k] - 1)
			{
				p.IncreaseBonusLevel(0);
			}
			Assert.True(SubScreenBonus.IsPlayable());
			p.IncreaseBonusLevel(0);
			while (p.GetCurrentLevel() < HorizontalBonusLevelItem.unlockLvls[k] - 1)
			{
				p.IncreaseLevel();
			}
			Assert.False(SubScreenBonus.IsPlayable());
			Assert.Equal(1, PlayerPrefs.GetInt(Keys.KEY_NOT_BONUS));
			p.IncreaseLevel();
			Assert.True(SubScreenBonus.IsPlayable());
		}
	}

	[Fact]
	public void EndlessPaletteGrowsEveryTwentyThrowsWithOneRainbowPerFifteen()
	{
		DataController.GameColors = TestUtil.Colors();
		DotsPool pool = new GameObject("Pool").AddComponent<DotsPool>();
		// The pool's list holds forty null entries.
		TestUtil.Set(pool, "dots", new List<GameDot>(new GameDot[40]));
		EndlessThrowGenerator gen = new EndlessThrowGenerator(pool);
		int[] top = new int[120];
		// A fixed seed makes the 200 runs repeat exactly.
		UnityEngine.Random.InitState(1);
		for (int run = 0; run < 200; run++)
		{
			gen.Init(false);
			// The start colours followed by 80 drawn throws, so positions match throw numbers.
			List<int> cols = gen.StartColors.Concat(Enumerable.Range(0, 80).Select(i => gen.GetNextColor())).ToList();
			for (int b = 0; b < cols.Count / 15; b++)
			{
				// Integer division skips a short tail; the first block of 15 has no rainbow, every
				// later block exactly one.
				Assert.Equal(b == 0 ? 0 : 1, cols.Skip(b * 15).Take(15).Count(c => c == -2));
			}
			for (int i = 0; i < cols.Count; i++)
			{
				// Keeping each position's highest id over all runs shows when a new colour first
				// appears; a rainbow's -2 never raises it.
				top[i] = Math.Max(top[i], cols[i]);
			}
		}
		// colour ids 1..n (ids are positions here): three colours, one more from throw 20, 40, 60 and 80
		Assert.Equal(Enumerable.Range(0, 120).Select(i => 3 + new[] { 20, 40, 60, 80 }.Count(l => l <= i)), top);
		UnityEngine.Object.DestroyImmediate(pool.gameObject);
	}

	[Fact]
	public void RotationListCyclesWithItsTimesUnlessItChangesOnThrow()
	{
		List<float> speeds = new List<float> { 10f, 20f, 30f }, times = new List<float> { 1f, 2f, 3f };
		CircleRotationHelper h = new CircleRotationHelper();
		h.Init(speeds, times, false);
		List<float> seen = new List<float>();
		// Running totals 0.5, 1.2, 1.7, 2.1, 3.1 and 4.1 land in the 1, 2, 3 second slots as 10,
		// 20, 20, 30, then wrap to 10 and 20.
		foreach (float dt in new[] { 0.5f, 0.7f, 1.5f, 0.4f, 3f, 1f })
		{
			h.AddTimeDelta(dt);
			seen.Add(h.GetCurrentSpeed());
		}
		// the time past each switch counts towards the next one
		Assert.Equal(new[] { 10f, 20f, 20f, 30f, 10f, 20f }, seen);

		// With change on throw, time alone never switches: after 5 s the speed is still the first
		// one.
		h.Init(speeds, times, true);
		h.AddTimeDelta(5f);
		Assert.Equal(10f, h.GetCurrentSpeed());
		foreach (float s in new[] { 20f, 30f, 10f })
		{
			// Each forced change steps to the next speed and wraps from 30 back to 10.
			h.ForceChangeRotation();
			Assert.Equal(s, h.GetCurrentSpeed());
		}
	}

	[Fact]
	public void TimedRotationRampsFromMinToMax()
	{
		CircleRotationHelper h = new CircleRotationHelper();
		h.Init(new List<float> { 10f, 20f }, new List<float> { 1f, 1f }, true);
		// The second Init replaces the throw-driven list; the checks fit a rise of 5 a second from
		// 30 (40 after 2 s), capped at 50.
		h.Init(30f, 50f, 5f);
		Assert.False(h.ChangeOnThrow);
		Assert.Equal(30f, h.GetCurrentSpeed());
		h.AddTimeDelta(2f);
		Assert.Equal(40f, h.GetCurrentSpeed());
		h.AddTimeDelta(10f);
		Assert.Equal(50f, h.GetCurrentSpeed());
	}

	[Fact]
	public void UnknownColourIsClearWithDarkLabelAndRandomSkipsTheFirst()
	{
		// Definitions are listed with ids 5, 1, 7, 3, out of id order.
		ColorsController cc = new ColorsController(new List<ColorDef> {
			new ColorDef(5, "a", 1f, 0f, 0f, 1f, false), new ColorDef(1, "b", 0f, 1f, 0f, 1f, false),
			new ColorDef(7, "c", 0f, 0f, 1f, 1f, false), new ColorDef(3, "d", 1f, 1f, 1f, 1f, false) });
		// An unknown id such as 42 gives fully transparent black and asks for a dark label.
		Assert.Equal(new Color(0f, 0f, 0f, 0f), cc.GetColorByName(42));
		Assert.True(cc.IsDarkLabel(42));
		Assert.False(cc.IsDarkLabel(5));
		// count 2 picks the 2nd and 3rd definitions only
		Assert.Equal(new[] { 1, 7 }, Enumerable.Range(0, 300).Select(i => cc.GetRandomColor(2)).Distinct().OrderBy(c => c));
	}

	[Fact]
	public void ScrDataMissingKeyThrows()
	{
		// Typed getters find a value only under its own type, so "a" stored as an int throws for
		// string and bool reads.
		ScrData d = new ScrData();
		d.AddInt("a", 1);
		Assert.Equal(1, d.GetInt("a"));
		Assert.Throws<KeyNotFoundException>(() => d.GetInt("b"));
		Assert.Throws<KeyNotFoundException>(() => d.GetString("a"));
		Assert.Throws<KeyNotFoundException>(() => d.GetBool("a"));
	}

	[Fact]
	public void ButtonScalerPulsesAfterItsDelaysAndRestartsOnEnable()
	{
		GameObject g = new GameObject("Play");
		// Inactive until the fields are set, so the pulse starts from these values when it is
		// enabled.
		g.SetActive(false);
		g.AddComponent<RectTransform>();
		ButtonScaler scaler = g.AddComponent<ButtonScaler>();
		TestUtil.Set(scaler, "startScale", Vector3.one, "endScale", Vector3.one * 1.2f, "easeIn", DG.Tweening.Ease.Linear,
			"easeOut", DG.Tweening.Ease.Linear, "duration", 0.25f, "startDelay", 0.5f, "delayBetween", 0.25f);
		g.SetActive(true);
		List<float> scales = new List<float>();
		// At 60 frames a second, the start delay and first gap (0.75 s) are 45 frames, one pulse
		// up and back (0.5 s) is 30, and each later gap is 15.
		for (int i = 0; i < 150; i++)
		{
			Engine.Frame();
			scales.Add(g.transform.localScale.x);
		}
		// Still for the start delay and the first gap, up to 1.2 and back within 0.5 s, still for the gap, then again.
		Assert.All(scales.Take(44), x => Assert.Equal(1f, x));
		Assert.InRange(scales.Skip(44).Take(30).Max(), 1.19f, 1.2f);
		Assert.Equal(1f, scales[76]);
		Assert.All(scales.Skip(77).Take(12), x => Assert.Equal(1f, x));
		Assert.InRange(scales.Skip(90).Take(30).Max(), 1.19f, 1.2f);
		g.SetActive(false);
		// Disabling and enabling again puts the scale back to 1 at once.
		g.SetActive(true);
		Assert.Equal(1f, g.transform.localScale.x);
		UnityEngine.Object.Destroy(g);
	}
}
