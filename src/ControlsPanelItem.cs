/*
 * One tab of the control bar, with two looks. Active means y at 0, an unclipped background,
 * visible text and the icon at 0.9 scale. Inactive means y at yPos, the background clipped from
 * clipRegion, hidden text and the icon at 0.6. Init snaps to a look with no animation, while
 * AnimateActive and AnimateInactive tween to it over animDuration. SetNotification shows or hides
 * a pulsing badge sprite on its own.
 */
using UnityEngine;
using SmartLocalization;
using DG.Tweening;

public class ControlsPanelItem : MonoBehaviour
{
    [SerializeField]
    private float clipRegion;

    [SerializeField]
    private float yPos;

    [SerializeField]
    private tk2dClippedSprite spriteBg;

    [SerializeField]
    private tk2dSprite spriteIcon;

    [SerializeField]
    private TMPro.TextMeshPro text;

    [SerializeField]
    private tk2dSprite sprNotification;

    bool isNotification;

    float animDuration = 0.2f;

    public bool IsNotification
    {
        get
        {
            return isNotification;
        }
    }

    public void Init(bool active)
    {   
        if(!active)
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, yPos, this.transform.localPosition.z);
            spriteBg.ClipRect = new Rect(0f, clipRegion, 1f, 1f);
            text.color = Util.SetAlphaColor(text, 0f);
            spriteIcon.scale = Vector3.one * 0.6f;
        }
        else
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, 0f, this.transform.localPosition.z);
            spriteBg.ClipRect = new Rect(0f, 0f, 1f, 1f);
            text.color = Util.SetAlphaColor(text, 1f);
            spriteIcon.scale = Vector3.one * 0.9f;
        }
    }

    public void SetNotification(bool active)
    {
        if(active)
        {
            isNotification = true;
            // Killing the badge's tweens first stops a pending shrink from deactivating the badge
            // after it has been shown again.
            DOTween.Kill(sprNotification, false);
            sprNotification.gameObject.SetActive(true);
            sprNotification.scale = Vector3.zero;
            sprNotification.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
            // Starts after the 0.15 s pop-in and loops without end between scale 1 and 1.2 until
            // the badge's tweens are killed.
            sprNotification.DOScale(Vector3.one * 1.2f, 0.5f).SetDelay(0.15f).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            // Only a badge that was shown gets the shrink animation; otherwise it is simply
            // deactivated.
            if(isNotification)
            {
                DOTween.Kill(sprNotification, false);
                sprNotification.DOScale(Vector3.zero, 0.15f).OnComplete(() => {
                    sprNotification.gameObject.SetActive(false);
                });
            }
            else
            {
                sprNotification.gameObject.SetActive(false);
            }
            isNotification = false;
        }
    }

    public void AnimateInactive()
    {
        // Only the text tweens are killed, so an earlier fade can't fight this one; the move, clip
        // and icon tweens are started without killing earlier ones.
        DOTween.Kill(text, false);
        transform.DOLocalMoveY(yPos, animDuration);
        DOTween.To(() => { return spriteBg.ClipRect; }, x => spriteBg.ClipRect = x , new Rect(0f, clipRegion, 1f, 1f), animDuration);
        text.DOFade(0f, animDuration / 2f);
        spriteIcon.DOScale(Vector3.one * 0.6f, animDuration);
    }

    public void AnimateActive()
    {
        DOTween.Kill(text, false);
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundCardChange);
        transform.DOLocalMoveY(0f, animDuration);
        DOTween.To(() => { return spriteBg.ClipRect; }, x => spriteBg.ClipRect = x , new Rect(0f, 0f, 1f, 1f), animDuration);
        // The text fades in during the second half of the switch (0.1 s delay, then a 0.1 s fade
        // when animDuration is 0.2), while AnimateInactive fades it out in the first half.
        text.DOFade(1f, animDuration / 2f).SetDelay(animDuration / 2f);
        spriteIcon.DOScale(Vector3.one * 0.9f, animDuration);
    }
}
