/*
 * Base class for scroller pages. Subclasses fill in content through Init. The shared code fades a
 * top and a bottom mask as the scroll value moves: at 0 only the bottom mask shows, at 1 only the
 * top one, and between 0 and 1 both show.
 */
using UnityEngine;
using DG.Tweening;

public abstract class HorizontalScrollItem : MonoBehaviour
{
    [SerializeField]
    protected tk2dUIScrollableArea      scroll;

    [SerializeField]
    protected tk2dBaseSprite            maskTop;

    [SerializeField]
    protected tk2dBaseSprite            maskBot;

    public abstract void Init(int numberData);

    public virtual void HideAnim()
    {
        maskBot.gameObject.SetActive(false);
    }

    public virtual void OnScrollValueChanged()
    {
        // Checking activeSelf first means each mask's fade starts only when its visibility
        // changes, not on every scroll update.
        if(scroll.Value > 0f)
        {
            if(!maskTop.gameObject.activeSelf)
            {
                AnimMask(maskTop, true);
            }
        }
        else
        {
            if(maskTop.gameObject.activeSelf)
            {
                AnimMask(maskTop, false);
            }
        }

        if (scroll.Value < 1f)
        {
            if (!maskBot.gameObject.activeSelf)
            {
                AnimMask(maskBot, true);
            }
        }
        else
        {
            if (maskBot.gameObject.activeSelf)
            {
                AnimMask(maskBot, false);
            }
        }
    }

    protected void AnimMask(tk2dBaseSprite maskObj, bool show)
    {
        if(show)
        {
            maskObj.gameObject.SetActive(true);
            // Killing first stops a pending fade-out's completion from deactivating the mask after
            // it has been shown again.
            DOTween.Kill(maskObj, false);
            maskObj.color = Util.SetAlphaColor(maskObj, 0f);
            maskObj.DOFade(1f, 0.1f);
        }
        else
        {
            DOTween.Kill(maskObj, false);
            maskObj.DOFade(0f, 0.1f).OnComplete(() => {
                maskObj.gameObject.SetActive(false);
            });
        }
    }
}
