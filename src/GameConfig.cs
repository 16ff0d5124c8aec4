/// <summary>
/// Gameplay limits.
/// </summary>
public static class GameConfig
{
	/// <summary>
	/// Winning the level before this one unlocks endless mode.
	/// </summary>
	public const int ENDLESS_UNLOCK_LEVEL = 21;
	/// <summary>
	/// The endless tutorial shows while the top score is at most this.
	/// </summary>
	public const int ENDLESS_TUTORIAL_POINTS = 10;
}
