/*
 * Serializable player state: level progress, audio and language settings, seen tutorials, bonus
 * stage progress, endless mode stats, and rating and ads flags. Most setters change the field and
 * immediately call DataController.SavePlayer, so each change is saved on its own.
 * CheckTutorialAsSeen is the exception and does not save. Upgrade rebuilds the bonus lists for
 * data from versions below 19.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;

[System.Serializable]
public class PlayerData
{
	int currentLevel;

	bool soundsEnabled;
	bool musicEnabled;
	string language;

	List<int> seenTutorials;

	/// <summary>
	/// Parallel lists indexed by bonus stage: the level reached in each stage and the stage's level
	/// count. Both start with one stage, at level 1 of 70.
	/// </summary>
	List<int> bonusLevelProgress;
	List<int> bonusLevelSize;

	int endlessTopScore;
	int lastLevel;
	bool endlessUnlocked;

	int rateDialogSession;
	bool isRated;
	long videoTimeStamp;
	int endlessNumOfPlays;
	bool removeAds;

	public PlayerData()
	{
		currentLevel = 1;

		soundsEnabled = true;
		musicEnabled = true;
		language = Util.GetSystemLanguage ();

		seenTutorials = new List<int> ();

		endlessTopScore = 0;
		endlessUnlocked = false;
		endlessNumOfPlays = 0;
		// Initialized to the creation time, in ticks.
		videoTimeStamp = DateTime.Now.Ticks;

		isRated = false;
		rateDialogSession = 0;

		removeAds = false;

		bonusLevelProgress = new List<int> ();
		bonusLevelProgress.Add (1);

		bonusLevelSize = new List<int> ();
		bonusLevelSize.Add (70);
	}

	public int RateDialogSession{
		get{ return rateDialogSession; }
	}

	public bool IsRated{
		get{ return isRated; }
	}

	public long VideoTimeStamp{
		get{ return videoTimeStamp; }
		set{ 
			videoTimeStamp = value; 
			DataController.SavePlayer ();
		}
	}

	public int EndlessNumOfPlays{
		get{ return endlessNumOfPlays; }
	}

	public bool RemoveAds{
		get{ return removeAds; }
	}

	public void Upgrade(int oldVersion){
		// Data from versions below 19 gets the bonus lists rebuilt with defaults, which discards
		// stored bonus progress. Version 19 and later keep the lists as loaded.
		if (oldVersion < 19) {
			bonusLevelProgress = new List<int> ();
			bonusLevelProgress.Add (1); 

			bonusLevelSize = new List<int> ();
			bonusLevelSize.Add (70);
		} else if (oldVersion < 20) {
			//nothing
		}
	}

	public int GetBonusLevel(int stage){
		return bonusLevelProgress [stage];
	}

	/// <summary>
	/// Advances only while progress is below the stage size. With size 70, progress stops at 70,
	/// and later calls return false without saving. A stage index outside the lists throws.
	/// </summary>
	public bool IncreaseBonusLevel(int stage){
		if (bonusLevelProgress [stage] < bonusLevelSize [stage]) {
			bonusLevelProgress [stage]++;
			DataController.SavePlayer ();
			return true;
		}
		return false;
	}

	public int GetBonusLevelSize(int stage){
		return bonusLevelSize [stage];
	}

	public bool IsAdsRemoved(){
		return removeAds;
	}

	public void SetRemoveAds()
	{
		removeAds = true;
		DataController.SavePlayer ();
	}

	public void SetRated()
	{
		isRated = true;
		DataController.SavePlayer ();
	}

	public void SetRateDialogSession()
	{
		// Stores the analytics session counter as it is at the moment of the call.
		rateDialogSession = DataController.AnalyticsData.SessionCounter;
		DataController.SavePlayer ();
	}

	public void ToggleMusic()
	{
		musicEnabled = !musicEnabled;
		DataController.SavePlayer ();
	}

	public bool IsMusic()
	{
		return musicEnabled;
	}

	public void ToggleSounds()
	{
		soundsEnabled = !soundsEnabled;
		DataController.SavePlayer ();
	}

	public bool IsSounds()
	{
		return soundsEnabled;
	}

	public void EndlessPlayIncreaseCount()
	{
		endlessNumOfPlays++;
		DataController.SavePlayer ();
	}

	public void IncreaseLevel()
	{
		currentLevel++;
		DataController.SavePlayer ();
	}

	public int GetCurrentLevel()
	{
		return currentLevel;
	}

	public string GetLanguage()
	{
		return language;
	}

	public void SetLanguage(string langCode)
	{
		language = langCode;
		// Switches the localization language immediately, in addition to storing the code.
		SmartLocalization.LanguageManager.Instance.ChangeLanguage (language);
		DataController.SavePlayer ();
	}

	public bool WasTutorialSeen(int level)
	{
		if (seenTutorials.Contains (level)) {
			return true;
		}
		return false;
	}

	public void CheckTutorialAsSeen(int level){
		// Adds the level without checking for duplicates and does not save. WasTutorialSeen only
		// tests membership.
		seenTutorials.Add (level);
	}

	public int GetTopScore()
	{
		return endlessTopScore;
	}

	public void SetTopScore(int value)
	{
		// Overwrites the stored score unconditionally, even with a lower value.
		endlessTopScore = value;
		DataController.SavePlayer ();
	}

	public void UnlockEndless()
	{
		endlessUnlocked = true;
		DataController.SavePlayer ();
	}

	public bool IsEndlessUnlocked()
	{
		return endlessUnlocked;
	}
}
