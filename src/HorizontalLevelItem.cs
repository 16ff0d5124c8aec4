/*
 * A level page for one episode, given by numberData. Episodes before the player's current one show
 * all levels completed, and later episodes show them all locked. In the current episode, levels
 * before the player's current level are completed, that level is current and the rest are locked.
 */
using UnityEngine;
using DG.Tweening;
using SmartLocalization;

public class HorizontalLevelItem : HorizontalScrollItem
{
    [SerializeField]
    private LevelButtonItem[]   levels;

    public override void Init(int numberData)
    {
        scroll.Value = 0f;
        OnScrollValueChanged();

        int currLevelIdx = DataController.PlayerData.GetCurrentLevel();
        int currEpIdx = LevelHelper.GetLevelEpisode(currLevelIdx);

        if (numberData == currEpIdx)
        {
            // Example: if the current level is the third in this episode, buttons 1–2 are
            // completed, button 3 is current and the rest are locked.
            int currLvlNumber = LevelHelper.GetNumberInEpisode(currLevelIdx);
            int currNumber = 0;

            for (int l = 0; l < levels.Length; l++)
            {
                currNumber = l + 1;

                if (currNumber < currLvlNumber)
                {
                    levels[l].Init(l + 1, LevelButtonItem.State.Completed, numberData, string.Empty);
                }
                else if (currNumber == currLvlNumber)
                {
                    levels[l].Init(l + 1, LevelButtonItem.State.Current, numberData, string.Empty);
                }
                else
                {
                    levels[l].Init(l + 1, LevelButtonItem.State.Locked, numberData, string.Empty);
                }
                // l / 5 is integer division, so buttons 0–4 show after 0.1 s, buttons 5–9 after
                // 0.13 s, and so on per row.
                levels[l].Show(0.1f + (l / 5) * 0.03f);
            }
        }
        else if (numberData > currEpIdx)
        {

            for (int l = 0; l < levels.Length; l++)
            {
                levels[l].Init(l + 1, LevelButtonItem.State.Locked, numberData, string.Empty);
                levels[l].Show(0.1f + (l / 5) * 0.03f);
            }
        }
        else
        {

            for (int l = 0; l < levels.Length; l++)
            {
                levels[l].Init(l + 1, LevelButtonItem.State.Completed, numberData, string.Empty);
                levels[l].Show(0.1f + (l / 5) * 0.03f);
            }
        }
    }

    public override void HideAnim()
    {
        base.HideAnim();
        for (int i = levels.Length - 1; i >= 0; i--)
        {
            levels[i].Hide(0f);
        }
    }
}
