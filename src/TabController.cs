/*
 * Keeps a row of tabs in step with a horizontally scrolling content panel: it opens the selected
 * tab, closes the rest and scrolls the content to that index.
 */
using UnityEngine;

public class TabController : MonoBehaviour {

	[SerializeField]
	private HorizontalScrollController content;
	[SerializeField]
	private TabItem[] tabs;

	private int activeIdx;

	public void Init(int selectedIdx)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			if (i == selectedIdx)
			{
				tabs[i].Init(TabItem.State.Opened);
			}
			else
			{
				tabs[i].Init(TabItem.State.Closed);
			}
		}

		activeIdx = selectedIdx;
		content.Init(selectedIdx);
	}

	public void OnTabPressed(tk2dUIItem clicked)
	{
		var tab = clicked.GetComponent<TabItem>();
		
		// ChangeState returns false when the tab is already open, so pressing the open tab plays
		// no sound and does not scroll.
		if (tab.ChangeState(TabItem.State.Opened))
		{
			SoundManager.Instance.PlaySound(SoundManager.Instance.soundCardChange);
			for (int i = 0; i < tabs.Length; i++)
			{
				if (tabs[i] != tab)
				{
					tabs[i].ChangeState(TabItem.State.Closed);
				}

				if (tabs[i].CurrState == TabItem.State.Opened)
				{
					activeIdx = i;
				}
			}

			// Index 1 scrolls the content left, and every other index scrolls it right.
			if (activeIdx == 1)
			{
				content.SwipeLeft(activeIdx);
			}
			else
			{
				content.SwipeRight(activeIdx);
			}
		}
	}

	public void HideDataAnim()
	{
		content.HideAnim();
	}
}
