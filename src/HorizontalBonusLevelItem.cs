/*
 * A bonus-level page. It lays buttons out in rows of five and marks each one completed, current or
 * locked from bonus progress. At the first border whose unlock level the player hasn't reached, it
 * inserts an "unlocks at" label and locks every button after it. The final row position sets the
 * scroll content length. Only when the language is "ru", Update hides labels outside a fixed
 * vertical band.
 */
using System;
using UnityEngine;
using DG.Tweening;
using SmartLocalization;
using SmartLocalization.Editor;

public class HorizontalBonusLevelItem : HorizontalScrollItem
{
    [SerializeField]
    private LevelButtonItem[]   levels;

    [SerializeField]
    private LocalizedTextPro3D[]     texts;

    /// <summary>
    /// The two arrays pair by index: button number borders[k] starts a group that needs current
    /// level unlockLvls[k]; for example, button 16 needs level 31.
    /// </summary>
    public static int[] borders = new int[]{ 6, 16, 26, 36, 46, 56 };
    public static int[] unlockLvls = new int[] { 21, 31, 41, 51, 61, 81 };

    int textLength;

    bool checkMask;

    public override void Init(int numberData)
    {
        checkMask = DataController.PlayerData.GetLanguage() == "ru";

        scroll.Value = 0f;
        OnScrollValueChanged();

        int currLevel = DataController.PlayerData.GetCurrentLevel();
        int activeLvl = DataController.PlayerData.GetBonusLevel(0);

        int texIdx = 0;
        int borderIdx = 0;

        // Y of the current row. It starts at -1.4, drops 1.4 for each new row of five, and drops
        // 0.8 more where a label is inserted.
        float lstPos = -1.4f;

        bool endReached = false;

        for (int i = 0; i < levels.Length; i++)
        {
            if(i % 5 == 0 && i != 0)
            {
                lstPos -= 1.4f;
            }

            // Once borderIdx reaches the last entry it stays there, so border 56 matches only
            // once.
            if(i + 1 == borders[borderIdx])
            {
                // Example: at current level 25, border 6 passes because 25 ≥ 21, but border 16
                // fails because 25 < 31. Buttons 1–15 follow bonus progress and 16 onward are
                // locked. Each later border also fails, so it gets its own label.
                if(currLevel < unlockLvls[borderIdx])
                {
                    endReached = true;
                    lstPos -= 0.8f;

                    texts[texIdx].gameObject.SetActive(true);
                    texts[texIdx].transform.localPosition = new Vector3(
                        texts[texIdx].transform.localPosition.x,
                        lstPos + 1.2f,
                        texts[texIdx].transform.localPosition.z
                        );

                    texts[texIdx].textObject.text = string.Format(LanguageManager.Instance.GetTextValue("Flags.UnlockBorder"), LevelHelper.GetFormattedLevel(unlockLvls[borderIdx]));

                    texts[texIdx].textObject.color = Util.SetAlphaColor(texts[texIdx].textObject, 0f);
                    // The label fades in with the same delay as its row's buttons: 0.1 s plus 0.03
                    // s per row of five.
                    texts[texIdx].textObject.DOFade(1f, 0.2f).SetDelay(0.1f + (i / 5) * 0.03f);

                    texIdx ++;
                }

                if(borderIdx + 1 < borders.Length)
                {
                    borderIdx ++;
                }
            }

            if (endReached)
            {
                levels[i].Init(i + 1, LevelHelper.FLAG_LABELS[i] ,LevelButtonItem.State.Locked, lstPos, numberData, "bonus_1/");
            }
            else if (i + 1 < activeLvl)
            {
                levels[i].Init(i + 1, LevelHelper.FLAG_LABELS[i], LevelButtonItem.State.Completed, lstPos, numberData, "bonus_1/");
            }
            else if (i + 1 == activeLvl)
            {
                levels[i].Init(i + 1, LevelHelper.FLAG_LABELS[i], LevelButtonItem.State.Current, lstPos, numberData, "bonus_1/");
            }
            else
            {
                levels[i].Init(i + 1, LevelHelper.FLAG_LABELS[i], LevelButtonItem.State.Locked, lstPos, numberData, "bonus_1/");
            }
            levels[i].Show(0.1f + (i / 5) * 0.03f);
        }

        // Only the first textLength labels are in use; Update checks just those, and the rest are
        // hidden.
        textLength = texIdx;
        for (int i = texIdx; i < texts.Length; i++)
        {
            texts[i].gameObject.SetActive(false);
        }


        // The content length is the distance from 1 down to the last row's Y; for example, lstPos
        // -8.4 gives 9.4.
        scroll.ContentLength = Mathf.Abs(lstPos - 1);
    }

    private void Update()
    {
        if (!checkMask)
            return;

        for (int i = 0; i < textLength; i++ )
        {
            float y = texts[i].transform.position.y;
            // A label whose world Y is at or above 4, or at or below -4.1, is hidden. It is shown
            // again once it comes back inside that band.
            if (y >= 4f || y <= -4.1f)
            {
                texts[i].gameObject.SetActive(false);
            }
            else if (!texts[i].gameObject.activeSelf)
            {
                texts[i].gameObject.SetActive(true);
            }
        }
    }

    public override void HideAnim()
    {
        base.HideAnim();
        // Zeroing textLength stops Update from showing the labels again after they are hidden.
        textLength = 0;
        for (int i = levels.Length - 1; i >= 0; i--)
        {
            levels[i].Hide(0f);
        }

        for (int i = texts.Length - 1; i >= 0; i--)
        {
            texts[i].gameObject.SetActive(false);
        }
    }


}
