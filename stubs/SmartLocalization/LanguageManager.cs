// Stand-in for SmartLocalization's LanguageManager: texts from Resources "Localization/Language.<code>" (a JSON
// object of key to text), English loaded on first use.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager
	{
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageManager();
					instance.Load("en");
				}
				return instance;
			}
		}

		// A missing key gives null, as the library does.
		public string GetTextValue(string key)
		{
			string s;
			return key != null && texts.TryGetValue(key, out s) ? s : null;
		}

		public void ChangeLanguage(string languageCode)
		{
			if (Load(languageCode) && OnChangeLanguage != null)
			{
				OnChangeLanguage(this);
			}
		}

		bool Load(string code)
		{
			TextAsset file = Resources.Load<TextAsset>("Localization/Language." + code);
			if (file == null)
			{
				Debug.LogError("LanguageManager: no language file for " + code);
				return false;
			}
			texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(file.text);
			return true;
		}
	}
}
