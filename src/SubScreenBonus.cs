/*
 * Bonus tab. Init decides whether the current bonus level is playable, based on the player's
 * arcade progress, and colors the play button to match. When a bonus level that was blocked
 * becomes playable, a one-time notification is shown through a PlayerPrefs flag.
 */
using UnityEngine;

public class SubScreenBonus : SubScreen
{
    [SerializeField] private tk2dBaseSprite sprPlayBg;

    /// <summary>
    /// Cached in Init and not updated again until the next Init.
    /// </summary>
    private bool isPlayable;

    public override void Init(Vector2 startPosition, ScreenManager manager)
    {
        base.Init(startPosition, manager);

        isPlayable = IsPlayable();

        if (!isPlayable)
        {
            sprPlayBg.SetSprite("play_icon_bg/2");
        }
        else
        {
            sprPlayBg.SetSprite("play_icon_bg/0");
        }

        InitNotification();
    }

    //Buttons
    public void OnPlayPressed()
    {
        if (SubScreenController.IsScrolling)
        {
            return;
        }

        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);

        if (!isPlayable)
        {
            // When locked, the tap goes to the window instead of starting a game.
            window.OnButtonClicked();
        }
        else
        {
            // Starts bonus set 0 as a bonus round loaded from the "bonus_1/" path.
            ScreenManager.Instance.InitLevelData(DataController.PlayerData.GetBonusLevel(0), true, "bonus_1/");
            SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);

            manager.mainScreenItem = SubScreenController.Item.Bonus;
            manager.changeScreen(ScreenManager.ScreenType.Game);
        }
    }

    public static bool IsPlayable()
    {
        int bonuslevel = DataController.PlayerData.GetBonusLevel(0);

        // borders and unlockLvls pair up by index. Example: with borders[0]=10 and
        // unlockLvls[0]=50, bonus level 12 at current level 30 is locked, and at level 50 it is
        // playable. Each locked result sets KEY_NOT_BONUS to 1.
        for (int i = 0; i < HorizontalBonusLevelItem.borders.Length; i++)
        {
            if ((bonuslevel >= HorizontalBonusLevelItem.borders[i] && DataController.PlayerData.GetCurrentLevel() < HorizontalBonusLevelItem.unlockLvls[i]))
            {
                PlayerPrefs.SetInt(Keys.KEY_NOT_BONUS, 1);
                return false;
            }
        }
        return true;
    }

    public override void OnSetActive()
    {
        base.OnSetActive();
        manager.mainScreenItem = SubScreenController.Item.Bonus;
    }

    public override void InitNotification()
    {
        // The notification shows once. The flag set while locked is cleared here after it is
        // displayed.
        if (isPlayable && PlayerPrefs.GetInt(Keys.KEY_NOT_BONUS) == 1)
        {
            controlItem.SetNotification(true);
            PlayerPrefs.SetInt(Keys.KEY_NOT_BONUS, 0);
        }
        else
        {
            controlItem.SetNotification(false);
        }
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
}
