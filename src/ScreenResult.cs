/*
 * Result screen shown after a round. Before showing, it reads the flags ScreenGameplay wrote into
 * extras and picks an endless, arcade or bonus setup for the header sprite, texts and button
 * icons. An arcade or bonus win advances KEY_PLAYING_LEVEL in extras, so the play button starts
 * the next level. An endless result may store a new top score. Buttons lead to Main or back to
 * Game. If the last arcade level was won, a coming-soon dialog appears after this screen hides.
 */
using System.Collections;
using UnityEngine;

public class ScreenResult : Screen
{
    [SerializeField] private tk2dBaseSprite imgDialogBg;
    [SerializeField] private SmartLocalization.Editor.LocalizedTextPro3D textBig;
    [SerializeField] private SmartLocalization.Editor.LocalizedTextPro3D textLevel;
    [SerializeField] private SmartLocalization.Editor.LocalizedTextPro3D textSmall;
    [SerializeField] private tk2dBaseSprite imgButton;
    [SerializeField] private tk2dBaseSprite imgButtonBg;

    /// <summary>
    /// Reset on every show and set only in the last-level arcade win. It is read after hiding.
    /// </summary>
    private bool bShowEndGameDialog;

    protected override void BeforeAnimationShow()
    {
        bShowEndGameDialog = false;

        SoundManager.Instance.PlayMusic();

        // KEY_ARCADE_MODE is false only after SetEndlessOver. KEY_BONUS_MODE comes from
        // InitLevelData at round start.
        if (!manager.extras.GetBool(Keys.KEY_ARCADE_MODE))
        {
            BeforeShowEndlessMode();
        }
        else
        {
            if (!manager.extras.GetBool(Keys.KEY_BONUS_MODE))
            {
                BeforeShowArcadeMode();
            }
            else
            {
                BeforeShowBonusMode();
            }
        }
    }

    void BeforeShowEndlessMode()
    {
        int score = manager.extras.GetInt(Keys.KEY_ENDLESS_SCORE);

        textLevel.textObject.text = SmartLocalization.LanguageManager.Instance.GetTextValue("GameMode.Endless");

        imgDialogBg.SetSprite("dialog_header/1");

        // Only a strictly greater score replaces the top score. Example: top 50 with score 50
        // takes the else branch and shows the plain top-score label.
        if (score > DataController.PlayerData.GetTopScore())
        {
            DataController.PlayerData.SetTopScore(score);
            textBig.textObject.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.Score") + "\n" + score;
            // The top score is read after SetTopScore, so it shows the new value.
            textSmall.textObject.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.TopScore.New") + "\n" + DataController.PlayerData.GetTopScore();
        }
        else
        {
            textBig.textObject.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.Score") + "\n" + score;
            textSmall.textObject.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.TopScore") + "\n" + DataController.PlayerData.GetTopScore();
        }

        imgButtonBg.SetSprite("play_icon_bg/4");
        imgButton.SetSprite("icons/17");
    }

    void BeforeShowBonusMode()
    {
        int curLevel = manager.extras.GetInt(Keys.KEY_PLAYING_LEVEL);
        // The level is loaded again only to get its localized name key.
        Level lvl = DataController.Load(curLevel, manager.extras.GetString(Keys.KEY_LEVEL_PATH));

        if (manager.extras.GetBool(Keys.KEY_WIN))
        {
            imgDialogBg.SetSprite("dialog_header/3");
            imgButtonBg.SetSprite("play_icon_bg/0");
            imgButton.SetSprite("icons/17");

            textBig.LocalizedKey = "Result.Win";
            textSmall.LocalizedKey = "Flags.Next";
            textLevel.LocalizedKey = lvl.lvlNameKey;

            // The bound is inclusive. With a size of 20, level 19 advances to 20, while level 20
            // stays 20 and the button replays it.
            if (curLevel + 1 <= DataController.PlayerData.GetBonusLevelSize(0))
            {
                // ScreenGameplay reads KEY_PLAYING_LEVEL on its next show, so OnRetryPressed
                // starts this next level.
                manager.extras.AddInt(Keys.KEY_PLAYING_LEVEL, curLevel + 1);
            }
        }
        else
        {
            textBig.LocalizedKey = "Result.Fail";
            textSmall.LocalizedKey = "Result.Retry";

            imgDialogBg.SetSprite("dialog_header/4");
            imgButtonBg.SetSprite("play_icon_bg/1");
            imgButton.SetSprite("icons/12");

            textLevel.LocalizedKey = lvl.lvlNameKey;
        }
    }

    void BeforeShowArcadeMode()
    {
        int curLevel = manager.extras.GetInt(Keys.KEY_PLAYING_LEVEL);

        if (manager.extras.GetBool(Keys.KEY_WIN))
        {
            // KEY_LASTLEVEL comes from ArcadeWin. The last-level branch does not advance
            // KEY_PLAYING_LEVEL.
            if (manager.extras.GetBool(Keys.KEY_LASTLEVEL))
            {
                imgDialogBg.SetSprite("dialog_header/0");
                textBig.LocalizedKey = "Result.Game";
                textSmall.LocalizedKey = "Result.Completed";
                textLevel.textObject.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Result.Congrats");
                imgButtonBg.SetSprite("play_icon_bg/0");
                imgButton.SetSprite("icons/1");

                //** show coming soon
                bShowEndGameDialog = true;
            }
            else
            {
                imgDialogBg.SetSprite("dialog_header/3");
                imgButtonBg.SetSprite("play_icon_bg/0");
                imgButton.SetSprite("icons/17");

                textBig.LocalizedKey = "Result.Win";
                textSmall.LocalizedKey = "Result.NextLevel";
                textLevel.textObject.text = LevelHelper.GetLevelEpisode(curLevel) + "-" + LevelHelper.GetNumberInEpisode(curLevel);

                // Endless unlocks only when the won level is one below
                // GameConfig.ENDLESS_UNLOCK_LEVEL, the current level has just become that level,
                // and endless is still locked. ArcadeWin advances the current level before this
                // screen opens. Example: with unlock level 10, winning current level 9 makes it 10
                // and unlocks endless. KEY_ENDLESSANIM is then stored as 1.
                if (curLevel + 1 == GameConfig.ENDLESS_UNLOCK_LEVEL && DataController.PlayerData.GetCurrentLevel() == curLevel + 1 && !DataController.PlayerData.IsEndlessUnlocked())
                {
                    DataController.PlayerData.UnlockEndless();
                    PlayerPrefs.SetInt(Keys.KEY_ENDLESSANIM, 1);
                }

                manager.extras.AddInt(Keys.KEY_PLAYING_LEVEL, curLevel + 1);
            }
        }
        else
        {
            // On failure KEY_PLAYING_LEVEL is left unchanged, so retry replays the same level.
            textLevel.textObject.text = LevelHelper.GetLevelEpisode(curLevel) + "-" + LevelHelper.GetNumberInEpisode(curLevel);

            textBig.LocalizedKey = "Result.Fail";
            textSmall.LocalizedKey = "Result.Retry";

            imgDialogBg.SetSprite("dialog_header/4");
            imgButtonBg.SetSprite("play_icon_bg/1");
            imgButton.SetSprite("icons/12");
        }
    }

    protected override IEnumerator AnimationShow()
    {
        yield return StartCoroutine(animationController.Show());
    }


    protected override IEnumerator AnimationHide()
    {
        yield return StartCoroutine(animationController.Hide());
    }

    protected override void AfterAnimationHide()
    {
        // Shown after this screen hides, so it opens over the next screen. Its callback does
        // nothing.
        if (bShowEndGameDialog)
        {
            manager.dialogController.ShowText((BaseDialog.ResultState result) =>
            {

            }, BaseDialog.ResultState.Positive, SmartLocalization.LanguageManager.Instance.GetTextValue("CommingSoon.Header"), SmartLocalization.LanguageManager.Instance.GetTextValue("CommingSoon.Text"), false);
        }
    }

    protected override void OnBackPressed()
    {
        // After the final arcade level, back goes to Main without the button sound that
        // OnMenuPressed plays.
        if (manager.extras.GetBool(Keys.KEY_ARCADE_MODE) && manager.extras.GetBool(Keys.KEY_WIN) && manager.extras.GetBool(Keys.KEY_LASTLEVEL))
        {
            manager.changeScreen(ScreenManager.ScreenType.Main);
        }
        else
        {
            OnMenuPressed();
        }
    }

    public void OnMenuPressed()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        manager.changeScreen(ScreenManager.ScreenType.Main);
    }

    public void OnRetryPressed()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        if (manager.extras.GetBool(Keys.KEY_ARCADE_MODE))
        {
            // IsPlayable is checked again because a bonus win may have advanced into a locked
            // range. That call can also set KEY_NOT_BONUS in PlayerPrefs.
            if (manager.extras.GetBool(Keys.KEY_BONUS_MODE) && SubScreenBonus.IsPlayable() == false)
            {
                manager.changeScreen(ScreenManager.ScreenType.Main);
                return;
            }
            else
            {
                // Winning the final arcade level sends the player to Main, not back into Game.
                if (manager.extras.GetBool(Keys.KEY_WIN) && manager.extras.GetBool(Keys.KEY_LASTLEVEL))
                {
                    manager.changeScreen(ScreenManager.ScreenType.Main);
                    return;
                }
            }
        }

        // Endless results skip both checks and always return to Game.
        manager.changeScreen(ScreenManager.ScreenType.Game);
    }

    public void OnSettingsClicked()
    {
        manager.dialogController.ShowSettings(onSettingsChangeState, BaseDialog.ResultState.Negative);
    }

    /// <summary>
    /// Same settings loop as ScreenMain, except there is no language check and no refresh when
    /// settings closes.
    /// </summary>
    void onSettingsChangeState(BaseDialog.ResultState result)
    {
        if (result == BaseDialog.ResultState.Dialog)
        {
            ScreenManager.Instance.dialogController.ShowText((BaseDialog.ResultState r) =>
            {
                manager.dialogController.ShowSettings(onSettingsChangeState, BaseDialog.ResultState.Negative);
            },
            BaseDialog.ResultState.Negative, SmartLocalization.LanguageManager.Instance.GetTextValue("Dialog.Error"), SmartLocalization.LanguageManager.Instance.GetTextValue("Dialog.Login.Error"), false);
        }
        else if (result == BaseDialog.ResultState.Instructions)
        {
            ScreenManager.Instance.dialogController.ShowText((BaseDialog.ResultState r) =>
            {
                manager.dialogController.ShowSettings(onSettingsChangeState, BaseDialog.ResultState.Negative);
            },
            BaseDialog.ResultState.Negative, SmartLocalization.LanguageManager.Instance.GetTextValue("Menu.Instructions"), SmartLocalization.LanguageManager.Instance.GetTextValue("Text.Instructions"), false);
        }
        else if (result == BaseDialog.ResultState.About)
        {
            ScreenManager.Instance.dialogController.ShowText((BaseDialog.ResultState r) =>
            {
                manager.dialogController.ShowSettings(onSettingsChangeState, BaseDialog.ResultState.Negative);
            },
            BaseDialog.ResultState.Negative, SmartLocalization.LanguageManager.Instance.GetTextValue("Menu.About"), Util.GetCreditsText(), false);
        }
    }
}
