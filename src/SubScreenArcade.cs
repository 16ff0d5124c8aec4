/*
 * Arcade tab. It never shows a notification. Play writes the player's current level into extras as
 * a non-bonus round and opens Game. Back closes an open window first; otherwise it asks to quit.
 */
using UnityEngine;

public class SubScreenArcade : SubScreen
{
    public override void Init(Vector2 startPosition, ScreenManager manager)
    {
        base.Init(startPosition, manager);
        InitNotification();
    }

    public override void InitNotification()
    {
        controlItem.SetNotification(false);
    }

    public override void OnBackPressed()
    {
        if (window.CurrentState == WindowController.State.Opened)
        {
            window.SetState(WindowController.State.Closed, true);
        }
        else
        {
            ScreenManager.Instance.QuitApp();
        }
    }

    //Buttons
    public void OnPlayClicked()
    {
        // Taps are ignored while sub-screens scroll, so a swipe cannot start a game.
        if (SubScreenController.IsScrolling)
        {
            return;
        }

        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        ScreenManager.Instance.InitLevelData(DataController.PlayerData.GetCurrentLevel(), false, string.Empty);
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        // Remembered so Main reopens on this tab after the round.
        manager.mainScreenItem = SubScreenController.Item.Arcade;
        manager.changeScreen(ScreenManager.ScreenType.Game);
    }

    public override void OnSetActive()
    {
        base.OnSetActive();
        manager.mainScreenItem = SubScreenController.Item.Arcade;
    }
}
