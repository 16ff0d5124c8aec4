/*
 * A leaderboard page built from nine fixed sample names, avatars and descending scores, with the
 * player's top score inserted at its rank. Init picks the name list by language, resets the
 * scroll, hides all rows and starts a coroutine that fills one row per frame. HideAnim stops that
 * coroutine and hides the rows.
 */
using System.Collections;
using UnityEngine;
using SmartLocalization;

public class HorizontalLeaderboardItem : HorizontalScrollItem
{
    [SerializeField]
    private EndlessWindow window;

    [SerializeField]
    private LeaderboardUIItem[] items;

    private string[] names;

    /// <summary>
    /// avatars, both name lists and scores share indexes, so entry k describes one sample opponent.
    /// </summary>
    private static string[] avatars = new string[]
    {
        "avatars/5", "avatars/0", "avatars/6",
        "avatars/1", "avatars/2", "avatars/3",
        "avatars/4", "avatars/7", "avatars/8"
    };

    private static string[] namesEn = new string[]
    {
        "BRITTANY", "JASON", "JESSICA", "CARLOS",
        "NATHAN", "JONATHAN", "ZACHARY", "JANE", "ROBERTA"

    };

    private static string[] namesRU = new string[]
    {
        "Борис", "Захар", "Игорь", "Алла",
        "Андрей", "Тимофей", "Сергей", "Дарья", "Алексей"
    };

    private static int[] scores = new int[]
    {
        500, 400, 350, 300, 250, 200, 150, 100, 50 
    };

    public override void Init(int numberData)
    {
        if (DataController.PlayerData.GetLanguage() == "ru")
        {
            names = namesRU;
        }
        else
        {
            names = namesEn;
        }


        scroll.enabled = true;
        scroll.Value = 0f;

        OnScrollValueChanged();

        StopAllCoroutines();
        StartCoroutine(Show());

        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    IEnumerator Show()
    {
        int playerScore = DataController.PlayerData.GetTopScore();
        // The default is past the last score, so a player who doesn't beat 50 ranks after all nine
        // entries.
        int playerIdx = scores.Length;
        for (int i = 0; i < scores.Length; i++ )
        {
            // The comparison is strict, so a tie places the player below that entry. Example: a
            // top score of 320 first beats 300, so the player takes row index 3, shown as rank 4.
            if(playerScore > scores[i])
            {
                playerIdx = i;
                break;
            }
        }

        int cnt = 0;

        for (int i = 0; i < items.Length; i++)
        {
            yield return new WaitForEndOfFrame();
            items[i].gameObject.SetActive(true);
            if(i == playerIdx)
            {
                items[i].Init(i + 1, LanguageManager.Instance.GetTextValue("Leaderboard.Player"), playerScore, "avatars/9", true);
            }
            else
            {
                // cnt lags i by one after the player's row, so the sample entries keep their order
                // around the player.
                items[i].Init(i + 1, names[cnt], scores[cnt], avatars[cnt], false);
                cnt ++;
            }
        }
    }

    public override void HideAnim()
    {
        base.HideAnim();
        StopAllCoroutines();

        for (int i = items.Length - 1; i >= 0;  i--)
        {
            items[i].gameObject.SetActive(false);
        }
    }
}
