/*
 * Runs the Endless-mode sub-screen. Init reads whether the mode is unlocked and sets the window
 * state and play icon to match. A KEY_ENDLESSANIM value of 1 marks a pending unlock animation: it
 * lights the notification and plays once when the screen becomes active, after which the key is
 * reset to 0. Pressing play either explains the unlock level or starts the game in Endless mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SmartLocalization;

/// <summary>
/// Обработчик скрина уровней Endless
/// </summary>
public class SubScreenEndless : SubScreen
{
	/// <summary>
	/// Картинки иконки начала уровня
	/// </summary>
	[SerializeField]
	private tk2dBaseSprite sprPlayBg;

	[SerializeField]
	private tk2dBaseSprite sprPlayIcon;

	private bool isUnlocked;

	public override void Init(Vector2 startPosition, ScreenManager manager)
	{
		base.Init(startPosition, manager);

		// The unlocked look is applied only when no animation is pending; while the flag is 1 the
		// locked look stays, so the coroutine can reveal the change.
		isUnlocked = DataController.PlayerData.IsEndlessUnlocked();
			
		// установить состояние заблокированности
		if (isUnlocked && PlayerPrefs.GetInt(Keys.KEY_ENDLESSANIM, 0) == 0)
		{
			((EndlessWindow)window).InitState(false);

			sprPlayBg.SetSprite("play_icon_bg/4"); // square
			sprPlayIcon.SetSprite("icons/17"); // play icon
		}
		else
		{
			((EndlessWindow)window).InitState(true);

			sprPlayBg.SetSprite("play_icon_bg/2"); // locked
			sprPlayIcon.SetSprite("icons/19"); // lock icon
		}

		InitNotification();
	}
		
	public void OnPlayPressed()
	{
		// A press that ended a drag is not treated as a tap.
		if (SubScreenController.IsScrolling) return;

		SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);

		if (!isUnlocked)
		{
			manager.dialogController.ShowText(null,
											BaseDialog.ResultState.Negative,
											LanguageManager.Instance.GetTextValue("Dialog.Endless.Title"),
											string.Format(LanguageManager.Instance.GetTextValue("Dialog.Endless.Message"), 
											GameConfig.ENDLESS_UNLOCK_LEVEL.ToString()),
											false);
		}
		else
		{
			// Endless runs with an empty level path, level -1 and bonus mode off.
			manager.extras.AddString(Keys.KEY_LEVEL_PATH, string.Empty);
			manager.extras.AddInt(Keys.KEY_PLAYING_LEVEL, -1);
			manager.extras.AddBool(Keys.KEY_BONUS_MODE, false);
			manager.mainScreenItem = SubScreenController.Item.Endless;

			manager.changeScreen(ScreenManager.ScreenType.Game);
		}
	}

	public override void OnSetActive()
	{
		base.OnSetActive();

		manager.mainScreenItem = SubScreenController.Item.Endless;

		// The flag is cleared right after the animation starts, so it plays only once.
		if (PlayerPrefs.GetInt(Keys.KEY_ENDLESSANIM, 0) == 1)
		{
			AnimateToUnlock();
			PlayerPrefs.SetInt(Keys.KEY_ENDLESSANIM, 0);
		}
	}

	public override void InitNotification()
	{
		if (PlayerPrefs.GetInt(Keys.KEY_ENDLESSANIM, 0) == 1)
		{
			controlItem.SetNotification(true);
		}
		else
		{
			controlItem.SetNotification(false);
		}
	}

	private void AnimateToUnlock()
	{
		StartCoroutine(AnimUnlockCoroutine());
	}

	/// <summary>
	/// Timing: after the 0.3 s wait, the icons fade out from 0.8 s to 1.2 s, switch sprites when
	/// hidden, and fade back in from 1.3 s to 1.7 s.
	/// </summary>
	IEnumerator AnimUnlockCoroutine()
	{
		float duration = 0.4f;
		yield return new WaitForSeconds(0.3f);

		SoundManager.Instance.PlaySound(SoundManager.Instance.soundDialogIn);

		((EndlessWindow)window).AnimateUnlock();

		sprPlayBg.DOFade(0, duration).SetDelay(0.5f).OnComplete(() => {
			sprPlayBg.SetSprite("play_icon_bg/4");// square
		});
		sprPlayIcon.DOFade(0, duration).SetDelay(0.5f).OnComplete(() => {
			sprPlayIcon.SetSprite("icons/17"); // play icon
		});

		sprPlayBg.DOFade(1, duration).SetDelay(1);
		sprPlayIcon.DOFade(1, duration).SetDelay(1);
	}

    /// <summary>
    /// Back first closes an opened window; only otherwise does it quit the app.
    /// </summary>
    public override void OnBackPressed()
    {
        if (window.CurrentState == WindowController.State.Opened)
        {
            window.SetState(WindowController.State.Closed, true);
        }else
        {
            ScreenManager.Instance.QuitApp();
        }
    }
}
