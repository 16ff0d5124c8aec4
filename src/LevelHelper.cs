using System.Linq;

/// <summary>
/// Arcade level numbering: levels run across stages of 60, e.g. level 75 is stage 2, number 15.
/// </summary>
public static class LevelHelper
{
	public const int LEVELS_IN_EPISODE = 60;
	const int TOTAL_EPISODES = 6;

	/// <summary>
	/// Button labels of the bonus levels, "1" to "70".
	/// </summary>
	public static readonly string[] FLAG_LABELS = Enumerable.Range(1, 70).Select(i => i.ToString()).ToArray();

	public static int GetLevelEpisode(int level)
	{
		return (level - 1) / LEVELS_IN_EPISODE + 1;
	}

	public static int GetNumberInEpisode(int level)
	{
		return (level - 1) % LEVELS_IN_EPISODE + 1;
	}

	public static int GetTotalEpisodes()
	{
		return TOTAL_EPISODES;
	}

	/// <summary>
	/// Stage and number, e.g. "2-15" for level 75.
	/// </summary>
	public static string GetFormattedLevel(int level)
	{
		return GetLevelEpisode(level) + "-" + GetNumberInEpisode(level);
	}
}
