/*
 * Keeps a list of tutorial entries keyed by level number; GetTutorialAtLevel returns the first
 * matching entry, or null if none matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : ScriptableObject
{
	public List<TutorialItem> tutorials;

	public Tutorial()
	{
		tutorials = new List<TutorialItem>();
	}

	public TutorialItem GetTutorialAtLevel(int level)
	{
		foreach (var tutorialItem in tutorials)
		{
			if (tutorialItem.level == level)
			{
				return tutorialItem;
			}
		}
		return null;
	}
}

[System.Serializable]
public class TutorialItem
{
	public int level;

	public string localizedKeyText;

    public string localizedKeyTextTitle;

    /// <summary>
    /// The title comes before the text in the parameter list.
    /// </summary>
    public TutorialItem(int level, string title, string text)
	{
		this.level = level;
		localizedKeyText = text;
        localizedKeyTextTitle = title;
	}
}
