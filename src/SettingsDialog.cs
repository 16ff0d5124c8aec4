/*
 * Settings dialog with sound and music toggles, a language picker that cycles through a fixed
 * list, and buttons that report Instructions, About or Negative to the dialog callback. OnShow
 * syncs the off icons and the language icon with the saved player data. Each click first writes
 * the new setting to DataController.PlayerData and then updates its icon.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;

public class SettingsDialog : BaseDialog
{
	[SerializeField]
	private tk2dBaseSprite imgOffSounds;

	[SerializeField]
	private tk2dBaseSprite imgOffMusic;

	[SerializeField]
	private tk2dBaseSprite imgLanguage;
	
	/// <summary>
	/// Index in languages of the current language. SetLanguageIcon sets it from the saved value,
	/// and the arrow handlers move it.
	/// </summary>
	private int currLangIdx;
	/// <summary>
	/// The order here must match the indices assigned in SetLanguageIcon.
	/// </summary>
	private string[] languages = new string[] {"en", "de", "pt", "fr", "es", "it", "sk", "ru", "cs"};

	public override void SetMessage(string message)
	{
	}

	public override void SetTitle(string title)
	{
	}

	protected override void OnShow()
	{
		base.OnShow();
		
		imgOffMusic.gameObject.SetActive(!DataController.PlayerData.IsMusic());
		imgOffSounds.gameObject.SetActive(!DataController.PlayerData.IsSounds());

		SetLanguageIcon();
	}

	public void OnLanguageLeftClicked()
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
		// Wraps around: from index 0 the left arrow goes to the last entry, index 8 (cs).
		if(currLangIdx > 0)
		{
			currLangIdx--;
		}
		else
		{
			currLangIdx = languages.Length-1;
		}

		DataController.PlayerData.SetLanguage(languages[currLangIdx]);

		StartCoroutine(ChangeLanguageCoroutine());
	}
	
	public void OnLanguageRightClicked()
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);

		if(currLangIdx < languages.Length-1)
		{
			currLangIdx++;
		}
		else
		{
			currLangIdx = 0;
		}

		DataController.PlayerData.SetLanguage(languages[currLangIdx]);

		StartCoroutine(ChangeLanguageCoroutine());
	}

	private IEnumerator ChangeLanguageCoroutine()
	{
		// Fades the icon to 0.2 alpha, swaps the sprite while it is dim, then fades back, taking
		// 0.2 seconds in total.
		yield return imgLanguage.DOFade(0.2f, 0.1f).WaitForCompletion();
		SetLanguageIcon();
		yield return imgLanguage.DOFade(1f, 0.1f).WaitForCompletion();
	}

	private void SetLanguageIcon()
	{
		// A language not in these cases leaves both the sprite and currLangIdx unchanged.
		switch(DataController.PlayerData.GetLanguage())
		{
		case "en":
			imgLanguage.SetSprite("language/en");
			currLangIdx = 0;
			break;
		case "de":
			imgLanguage.SetSprite("language/de");
			currLangIdx = 1;
			break;
		case "es":
			imgLanguage.SetSprite("language/es");
			currLangIdx = 4;
			break;
		case "fr":
			imgLanguage.SetSprite("language/fr");
			currLangIdx = 3;
			break;
		case "it":
			imgLanguage.SetSprite("language/it");
			currLangIdx = 5;
			break;
		case "pt":
			imgLanguage.SetSprite("language/pt");
			currLangIdx = 2;
			break;
		case "sk":
			imgLanguage.SetSprite("language/sk");
			currLangIdx = 6;
			break;
		case "ru":
			imgLanguage.SetSprite("language/ru");
			currLangIdx = 7;
			break;
		case "cs":
			// The sprite for cs is named language/cz.
			imgLanguage.SetSprite("language/cz");
			currLangIdx = 8;
			break;
		}
	}

	public void OnSoundClicked()
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
		DataController.PlayerData.ToggleSounds();
		imgOffSounds.gameObject.SetActive(!DataController.PlayerData.IsSounds());
	}

	public void OnMusicClicked()
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
		DataController.PlayerData.ToggleMusic();
		// Music playback follows the toggled setting right away.
		if (DataController.PlayerData.IsMusic())
		{
			SoundManager.Instance.PlayMusic();
		}
		else
		{
			SoundManager.Instance.StopMusicInstant();
		}
		
		imgOffMusic.gameObject.SetActive(!DataController.PlayerData.IsMusic());
	}

	public void OnInstructionsClicked()
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
		onClickAction(ResultState.Instructions);
	}

	public void OnAboutClicked()
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
		onClickAction(ResultState.About);
	}

	public void OnXPressed()
	{
		onClickAction(ResultState.Negative);
	}

}
