/*
 * Fills one leaderboard row with position, name, score and icon, and tints the background grey
 * when the row is the local player.
 */
using UnityEngine;

public class LeaderboardUIItem : MonoBehaviour
{
	[SerializeField] tk2dBaseSprite sprBg;
	[SerializeField] TMPro.TextMeshPro textName;
	[SerializeField] TMPro.TextMeshPro textPos;
	[SerializeField] TMPro.TextMeshPro textScore;
	[SerializeField] tk2dSprite sprIcon;
	static Color colorPlayer = new Color(0.8f,0.8f,0.8f);

	public void Init(int pos, string name, int score, string sprName, bool isPlayer = false)
	{
		if (isPlayer) {
			sprBg.color = colorPlayer;
		} else {
			sprBg.color = Color.white;
		}

		sprIcon.SetSprite (sprName);

		// The position is shown with a trailing dot, so 3 becomes "3.".
		textPos.text = pos + ".";
		textScore.text = score.ToString();
		textName.text = name.ToString ();
	}
}
