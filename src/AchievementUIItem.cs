/*
 * Binds one achievement enum value to its icon and localized texts, and reads the same PlayerPrefs
 * key as the controller to choose the star sprite.
 */
using UnityEngine;
using SmartLocalization.Editor;

public class AchievementUIItem : MonoBehaviour
{
	[SerializeField] Achievement type;
	[SerializeField] tk2dSprite icon;
	[SerializeField] LocalizedTextPro3D textTitle;
	[SerializeField] LocalizedTextPro3D textDesc;

	public Achievement AchievementType{
		get{ return type; }
	}

	/// <summary>
	/// Returns true and shows "stars/1" when the stored flag is 1; otherwise it shows "stars/0" and
	/// returns false. The description text is uppercased in place on each call.
	/// </summary>
	public bool Init()
	{
		textDesc.textObject.text = textDesc.textObject.text.ToUpper ();

		if (PlayerPrefs.GetInt (type.ToString (), 0) == 1) {
			icon.SetSprite ("stars/1");
			return true;
		} 
		icon.SetSprite ("stars/0");
		return false;
	}

	public string GetTitle()
	{
		return SmartLocalization.LanguageManager.Instance.GetTextValue (textTitle.LocalizedKey);
    }

	public string GetDesc()
	{
		return SmartLocalization.LanguageManager.Instance.GetTextValue (textDesc.LocalizedKey);
	}
}
