/*
 * An achievement page in the horizontal scroller. Init resets the scroll to the start and hides
 * every entry. A coroutine then activates and initializes one entry per frame. HideAnim stops that
 * coroutine and hides all entries.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class HorizontalAchievementsItem : HorizontalScrollItem
{
    [SerializeField]
    private AchievementUIItem[] items;

    public override void Init (int numberData)
    {
        scroll.enabled = true;
        scroll.Value = 0f;

        OnScrollValueChanged();

        StopAllCoroutines();
        StartCoroutine(Show());

        // This runs after StartCoroutine, but the coroutine first waits for the end of the frame,
        // so these hides happen before any entry is shown.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
       
    }

    IEnumerator Show()
    {
        for(int i = 0; i < items.Length; i ++)
        {
            yield return new WaitForEndOfFrame();
            items[i].gameObject.SetActive(true);
            items[i].Init();
        }
    }

    public override void HideAnim()
    {
        base.HideAnim();
        StopAllCoroutines();

        for (int i = items.Length - 1; i >= 0; i--)
        {
            items[i].gameObject.SetActive(false);
        }
    }
}
