using UnityEngine;
using TMPro;

namespace SmartLocalization.Editor
{
	/// <summary>
	/// Shows the text of LocalizedKey on the TextMeshPro beside it, when it first becomes active, when
	/// the key is set and after each language change. An empty key leaves the text to the code.
	/// </summary>
	public class LocalizedTextPro3D : MonoBehaviour
	{
		public TextMeshPro textObject;

		[SerializeField]
		private string localizedKey;

		public string LocalizedKey
		{
			get{ return localizedKey; }
			set
			{
				localizedKey = value;
				ShowText();
			}
		}

		void Awake()
		{
			LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
			ShowText();
		}

		void OnDestroy()
		{
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}

		void OnChangeLanguage(LanguageManager manager)
		{
			ShowText();
		}

		void ShowText()
		{
			if (textObject != null && !string.IsNullOrEmpty(localizedKey))
			{
				textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
			}
		}
	}
}
