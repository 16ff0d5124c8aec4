/*
 * Decides when gameplay events unlock achievements and stores each unlock as a PlayerPrefs integer
 * keyed by the enum member's name. The public Check methods take a score, a circle count, a play
 * count, a dot list or an elapsed time and test them against thresholds. Each test goes through
 * IsUnlocked before Unlock, so a flag that is already stored prevents a repeat popup. Unlock
 * writes the flag and passes the matching UI item to the popup, which queues it. ResetData sets
 * the flag of every enum value back to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementController : MonoBehaviour
{
	[SerializeField] List<AchievementUIItem> achievementUIs;
	[SerializeField] AchievementPopup popup;

	public void CheckScores(int score)
	{
		// Each threshold is tested separately, so a score of 250 unlocks both the 100 and the 200
		// achievement in one call if neither is stored yet.
		CheckScore (score, 100, Achievement.score100);
		CheckScore (score, 200, Achievement.score200);
		CheckScore (score, 300, Achievement.score300);
		CheckScore (score, 400, Achievement.score400);
	}

	void CheckScore(int current, int target, Achievement ach)
	{
		if (!IsUnlocked (ach) && current >= target) {
			Unlock (ach);
		}
	}

	public void CheckCircleCount(int count)
	{
		if (!IsUnlocked (Achievement.incircle22) && count >= 22) {
			Unlock (Achievement.incircle22);
		}
	}

	public void CheckNumOfPlays()
	{
		// The play counter is incremented and saved on every call, before the threshold check, so
		// each call moves one step toward 100.
		DataController.PlayerData.EndlessPlayIncreaseCount ();
		if (DataController.PlayerData.EndlessNumOfPlays >= 100 && !IsUnlocked (Achievement.plays100)) {
			Unlock (Achievement.plays100);
		}
	}


	public void CheckCircleDots(List<GameDot> dots)
	{
		// Once colors7 is stored, this block and its colour count are skipped; colors7 needs no
		// IsUnlocked test of its own because this outer test covers it. Example: 6 distinct
		// colours unlocks colors5 and colors6 together when both are new.
		if (!IsUnlocked (Achievement.colors7)) {
			int colors = GetColorsCount (dots);

			if (!IsUnlocked (Achievement.colors5) && colors >= 5) {
				Unlock (Achievement.colors5);
			} 
			if (!IsUnlocked (Achievement.colors6) && colors >= 6) {
				Unlock (Achievement.colors6);
			} 
			if (colors >= 7) {
				Unlock (Achievement.colors7);
			}
		}

		if (!IsUnlocked (Achievement.red5) && CheckColorCount (ColorsController.ID_RED, 5, dots)) {
			Unlock (Achievement.red5);
		}

		if (!IsUnlocked (Achievement.yellow10) && CheckColorCount (ColorsController.ID_YELLOW, 10, dots)) {
			Unlock (Achievement.yellow10);
		}

		CheckAllDifferent (4, Achievement.different4, dots);
		CheckAllDifferent (5, Achievement.different5, dots);
	}

	public void CheckColorsByTime(float time, List<GameDot> dots)
	{
		if (!IsUnlocked (Achievement.colors4sec15) && time <= 15 && GetColorsCount (dots) >= 4) {
			Unlock (Achievement.colors4sec15);
		}
	}

	public void CheckGameOver(int count)
	{
		// Unlocks when the passed count is below 3, so 0, 1 and 2 qualify.
		if (!IsUnlocked (Achievement.gameover) && count < 3) {
			Unlock (Achievement.gameover);
		}
	}

	/// <summary>
	/// Unlocks only when the list has exactly count dots and every dot has a different non-rainbow
	/// colour. Example: four dots with colours 0, 1, 2, 2 give 3 distinct colours and fail for
	/// count 4.
	/// </summary>
	void CheckAllDifferent(int count, Achievement ach, List<GameDot> dots)
	{
		if (!IsUnlocked (ach) && dots.Count == count && GetColorsCount (dots) == count) {
			Unlock (ach);
		}
	}

	/// <summary>
	/// Rainbow dots are skipped, so they never add to the distinct colour count.
	/// </summary>
	int GetColorsCount(List<GameDot> dots)
	{
		HashSet<int> colors = new HashSet<int>();
		foreach (var dot in dots) {
			if (!dot.ColorType.Equals(ColorsController.RAINBOW)) {
				colors.Add (dot.ColorType);
			}
		}
		return colors.Count;
	}

	bool CheckColorCount(int color, int count, List<GameDot> dots)
	{
		int matches = 0;
		foreach (var dot in dots) {
			if (dot.ColorType == color) {
				matches++;
			}
		}
		if (matches >= count) {
			return true;
		}
		return false;
	}

	void Unlock(Achievement ach)
	{
		// The key is the enum member's name, and IsUnlocked reads the same key with a default of
		// 0, so an achievement with no stored value counts as locked.
		PlayerPrefs.SetInt (ach.ToString(), 1);
		ShowUnlockedDialog (ach);
	}

	bool IsUnlocked(Achievement ach)
	{
		return PlayerPrefs.GetInt (ach.ToString(), 0) == 1;
	}

	void ShowUnlockedDialog(Achievement ach)
	{
		popup.Show (GetAchievementUI (ach));
	}

	public static void ResetData()
	{
		foreach(Achievement ach in System.Enum.GetValues(typeof(Achievement))){
			PlayerPrefs.SetInt(ach.ToString(), 0);
		}
	}

	AchievementUIItem GetAchievementUI(Achievement ach)
	{
		foreach (var item in achievementUIs) {
			if (item.AchievementType == ach) {
				return item;
			}
		}
		// Returns null when no serialized UI item has the given type, and that null is then passed
		// to the popup.
		return null;
	}
}
