/*
 * Main menu screen. It hands content and back-button handling to the sub-screen controller,
 * opening on the tab the manager remembers. It also runs a settings loop: Dialog, Instructions and
 * About each open a text dialog that reopens settings when closed. Any other settings result
 * refreshes the screen if the language changed while settings was open.
 */
using System.Collections;
using UnityEngine;

public class ScreenMain : Screen
{
    [SerializeField] private SubScreenController subScreens;
    /// <summary>
    /// Language captured when settings first opens, and compared when settings finally closes.
    /// </summary>
    string lang;

    protected override void BeforeAnimationShow()
    {
        SoundManager.Instance.PlayMusic();

        // mainScreenItem is set by the sub-screens when they become active or start a game, so
        // returning from a round reopens the same tab.
        subScreens.Init(ScreenManager.Instance.mainScreenItem, manager);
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

    }

    protected override void OnBackPressed()
    {
        subScreens.OnBackPressed();
    }

    public void OnSettingsClicked()
    {
        lang = DataController.PlayerData.GetLanguage();
        manager.dialogController.ShowSettings(onSettingsChangeState, BaseDialog.ResultState.Negative);
    }

    void onSettingsChangeState(BaseDialog.ResultState result)
    {
        // Each text dialog's callback reopens settings with this same handler. lang is not re-read
        // then, so a language change made before opening a text dialog is still detected later.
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
        else if (DataController.PlayerData.GetLanguage() != lang)
        {
            manager.RefreshScreen();
        }
    }
}
