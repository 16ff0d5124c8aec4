// The finger's drag through the host (jobs 2, 5, 7): the stage wheel, a short swipe, the bonus page's scroll.
using Xunit;

[Collection("Engine")]
public class JobsDragTests
{
	[Fact]
	public void DragsTurnTheWheelOrSpringBack_ShortSwipeStays_BonusPageScrollsAndHidesRussianLabelsOutOfView()
	{
		string dir = Host.Returning(p => p.SetLanguage("ru"));
		string o = Host.Run(dir, "wait 1; tap ArcadeExpand; wait 1; drag StageNext -0.5 0; wait 1; show StagePages; drag StageNext -2 0; wait 1; "
			+ "show StagePages; tap ArcadeExpand; wait 1; swipe left 0.5; wait 1; show Controls; swipe left; wait 1; tap BonusExpand; wait 1; "
			+ "show BonusPage; drag BonusPage 0 20; wait 1; show BonusPage").Replace("\r", "");
		string[] s = o.Split("> show");
		// a short drag springs back on stage 1; a long one turns to stage 2, and the main menu stays behind the open window
		Assert.Contains("StagePage1:\n    Level1 (button): Bg [level_buttons/2]", s[1]);
		Assert.Equal(2, o.Split("Sound: wheel").Length);
		Assert.Contains("> drag StageNext -2 0\nSound: wheel", o);
		Assert.Contains("StagePage2:", s[2]);
		Assert.DoesNotContain("StagePage1", s[2]);
		Assert.Equal(2, o.Split("Sound: cardChange").Length);
		Assert.Contains("> swipe left\nSound: cardChange", o);
		Assert.Contains("PanelArcade (button): Bg [panel_bg] #FFFFFF, Icon [icons/arcade] #FFFFFF, Label", s[3]);
		// at the top Border6 is out of view (hidden in Russian); at the end MaskTop shows, MaskBot and Border1 hide
		Assert.Contains("Border1", s[4]);
		Assert.DoesNotContain("Border6", s[4]);
		Assert.Contains("MaskBot", s[4]);
		Assert.Contains("Border6", s[5]);
		Assert.Contains("MaskTop", s[5]);
		Assert.DoesNotContain("MaskBot", s[5]);
		Assert.DoesNotContain("Border1", s[5]);
	}
}
