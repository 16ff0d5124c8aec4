/*
 * Base for pop-up dialogs that slide a window between two set positions over a dimmed background
 * sprite and report a button result through a callback. OnStart puts the dialog in its hidden,
 * inactive resting state. Show stores the callback, activates the object and tweens in; Hide
 * tweens out and deactivates when done. CurrState moves through AnimIn, Active, AnimOut and
 * InActive, so a controller can ignore input while a tween runs.
 */
using UnityEngine;
using DG.Tweening;

public abstract class BaseDialog : MonoBehaviour 
{
    public enum State
    {
        AnimIn, AnimOut,
        Active, InActive
    }

    public enum ResultState
    {
        Positive,
        Negative,
        Menu,
        Continue,
        Revive,
        PositiveStarsRate,
        PositiveStarsDontRate,
        Dialog,
        About,
        Instructions
    }

    public delegate void DialogCallback(ResultState result);

    [SerializeField]
    private tk2dBaseSprite sprBg;

    [SerializeField]
    private GameObject window;

    [SerializeField]
    private Vector3 hidePos;

    [SerializeField]
    private Vector3 showPos;

    /// <summary>
    /// Replaced on each Show call; subclasses invoke it from their button handlers.
    /// </summary>
    protected DialogCallback onClickAction;
    private State currState;

    public State CurrState
    {
        get
        {
            return currState;
        }
    }

    public virtual void OnStart()
    {
        sprBg.gameObject.SetActive(false);

        window.transform.position = hidePos;

        currState = State.InActive;
        gameObject.SetActive(false);
    }

	protected virtual void OnShow()
	{
		
	}

    public virtual void Show(DialogCallback callback)
    {
        currState = State.AnimIn;
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundDialogIn);
        onClickAction = callback;
        gameObject.SetActive(true);

		// Runs after SetActive(true), so subclass overrides work on an active object.
		OnShow();

        window.transform.position = hidePos;                
        sprBg.gameObject.SetActive(true);
        // The background starts fully transparent and fades to 0.7 alpha over the same 0.3 seconds
        // as the window move.
        sprBg.color = Util.SetAlphaColor(sprBg, 0f);
        DOTween.ToAlpha(() => sprBg.color, x => sprBg.color = x, 0.7f, 0.3f);
        window.transform.DOMove(showPos, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            currState = State.Active;
        });
    }
        
    public virtual float Hide()
    {        
        currState = State.AnimOut;
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundDialogIn);
        
        DOTween.ToAlpha(() => sprBg.color, x => sprBg.color = x, 0, 0.3f);
        window.transform.DOMove(hidePos, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            currState = State.InActive;
            sprBg.gameObject.SetActive(false);
            gameObject.SetActive(false);
        });
        // Must match the 0.3 second tween lengths above, because DialogController waits this long
        // before treating the dialog as gone.
        return 0.3f;
    }

    public abstract void SetTitle(string title);
    public abstract void SetMessage(string message);
}
