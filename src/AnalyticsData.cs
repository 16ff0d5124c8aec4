/// <summary>
/// Play counters kept across runs; every change saves at once.
/// </summary>
[System.Serializable]
public class AnalyticsData
{
	int sessionCounter;
	int endlessCount;
	int currentLevelPlayCount;
	int currentBonusPlayCount;

	public int SessionCounter
	{
		get{ return sessionCounter; }
	}

	public void IncreaseSession()
	{
		sessionCounter++;
		DataController.SaveAnalytics();
	}

	public void IncreaseEndlessCount()
	{
		endlessCount++;
		DataController.SaveAnalytics();
	}

	/// <summary>
	/// Plays of the current arcade level, reset when it is left behind.
	/// </summary>
	public void IncreaseCurrentLevelPlayCount()
	{
		currentLevelPlayCount++;
		DataController.SaveAnalytics();
	}

	public void ResetCurrentLevelPlayCount()
	{
		currentLevelPlayCount = 0;
		DataController.SaveAnalytics();
	}

	public void IncreaseCurrentBonusPlayCount()
	{
		currentBonusPlayCount++;
		DataController.SaveAnalytics();
	}

	public void ResetCurrentBonusPlayCount()
	{
		currentBonusPlayCount = 0;
		DataController.SaveAnalytics();
	}
}
