/// <summary>
/// Endless-mode achievements; the name is the PlayerPrefs key that marks one unlocked.
/// </summary>
public enum Achievement
{
	score100,
	score200,
	score300,
	score400,
	incircle22,
	plays100,
	colors5,
	colors6,
	colors7,
	red5,
	yellow10,
	different4,
	different5,
	colors4sec15,
	gameover
}
