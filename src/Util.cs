using UnityEngine;
using TMPro;
using SmartLocalization;

/// <summary>
/// Small helpers shared by the screens.
/// </summary>
public static class Util
{
	/// <summary>
	/// The system language as one of the codes the settings cycle through; any other gives "en".
	/// </summary>
	public static string GetSystemLanguage()
	{
		switch (Application.systemLanguage)
		{
		case SystemLanguage.German: return "de";
		case SystemLanguage.Portuguese: return "pt";
		case SystemLanguage.French: return "fr";
		case SystemLanguage.Spanish: return "es";
		case SystemLanguage.Italian: return "it";
		case SystemLanguage.Slovak: return "sk";
		case SystemLanguage.Russian: return "ru";
		case SystemLanguage.Czech: return "cs";
		default: return "en";
		}
	}

	/// <summary>
	/// The About dialog's text in the current language.
	/// </summary>
	public static string GetCreditsText()
	{
		return LanguageManager.Instance.GetTextValue("Text.About") + "\n\n" + LanguageManager.Instance.GetTextValue("Text.Version") + " " + Common.BundleVersion;
	}

	/// <summary>
	/// The sprite's colour with alpha a; the sprite itself is not changed.
	/// </summary>
	public static Color SetAlphaColor(this tk2dBaseSprite sprite, float a)
	{
		Color c = sprite.color;
		c.a = a;
		return c;
	}

	public static Color SetAlphaColor(this TextMeshPro text, float a)
	{
		Color c = text.color;
		c.a = a;
		return c;
	}
}
