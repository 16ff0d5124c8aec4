/*
 * Serves as the base for a window that switches between a closed and an opened layout. Each layout
 * has its own height, content object, blocker visibility, button position and button icon.
 * SetState applies a state instantly, or with animOut through AnimToOpen or AnimToClose, which
 * tween the frame, hide the old content, swap objects and show the new one. Subclasses fill
 * content through InitStateData and animate it out through HideStateData.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;

public abstract class WindowController : MonoBehaviour {

	public enum State{
		Closed,
		Opened
	}

	[SerializeField]
	private float closedWindowSizeY;
	[SerializeField]
	private float openedWindowSizeY;
	[SerializeField]
	protected tk2dSlicedSprite window;
	[SerializeField]
	private AnimationController goOpenedState;
	[SerializeField]
	private AnimationController goClosedState;
	[SerializeField]
	private tk2dSprite sprBlocker;
	[SerializeField]
	private GameObject goButton;
	[SerializeField]
	protected tk2dBaseSprite sprButtonIcon;

	[SerializeField]
	private string imgIconClosed;
	[SerializeField]
	private string imgIconOpen;

	protected State currState;
	/// <summary>
	/// True from an animated SetState until its coroutine finishes; an instant SetState never waits
	/// for it and sets it back to false.
	/// </summary>
	private bool animating;



	protected abstract void InitStateData(State currState);
	protected abstract void HideStateData(State currState);

	public State CurrentState
	{
		get
		{
			return currState;
		}
	}

	public void Init(State state)
	{
		SetState(state);
	}

	/// <summary>
	/// currState changes at once even when animOut starts a coroutine, so CurrentState reports the
	/// target state during the animation. An animated change is ignored while another one runs.
	/// </summary>
	public void SetState(State s, bool animOut = false)
	{
		if (animOut && animating)
		{
			return;
		}
		animating = animOut;
		currState = s;
		if (currState == State.Closed)
		{
			if(animOut){
				StartCoroutine(AnimToClose());
			}
			else{
				window.dimensions = new Vector2(window.dimensions.x, closedWindowSizeY);
				goOpenedState.gameObject.SetActive(false);
				goClosedState.gameObject.SetActive(true);
				InitStateData(currState);
				StartCoroutine(goClosedState.Show());
				sprBlocker.gameObject.SetActive(false);
				// The button sits at minus the height over 100, so a height of 300 puts it at y
				// -3.
				goButton.transform.localPosition = new Vector3(goButton.transform.localPosition.x, -closedWindowSizeY / 100f, goButton.transform.localPosition.z);
				sprButtonIcon.SetSprite(imgIconClosed);
			}
		}
		else
		{
			if(animOut){
				StartCoroutine(AnimToOpen());
			}
			else{
				window.dimensions = new Vector2(window.dimensions.x, openedWindowSizeY);
				goOpenedState.gameObject.SetActive(true);
				InitStateData(currState);
				goClosedState.gameObject.SetActive(false);
				StartCoroutine(goOpenedState.Show());
				sprBlocker.gameObject.SetActive(true);
				goButton.transform.localPosition = new Vector3(goButton.transform.localPosition.x, -openedWindowSizeY / 100f, goButton.transform.localPosition.z);
				sprButtonIcon.SetSprite(imgIconOpen);
			}
		}
	}

	IEnumerator AnimToClose(){
		// The height tween, button move and blocker fade run in parallel, while the coroutine
		// waits for the old content's Hide before swapping.
		DOTween.To(()=> window.dimensions, x=> window.dimensions = x, new Vector2(window.dimensions.x, closedWindowSizeY), .4f);
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundDialogIn);
		goButton.transform.DOLocalMoveY(-closedWindowSizeY / 100f, .4f);
		sprBlocker.DOFade(0, .4f);
		HideStateData(State.Opened);
		yield return StartCoroutine(goOpenedState.Hide());
		goOpenedState.gameObject.SetActive(false);
		goClosedState.gameObject.SetActive(true);
		InitStateData(currState);
		sprButtonIcon.SetSprite(imgIconClosed);
		yield return  StartCoroutine(goClosedState.Show());
		// The blocker is switched off only after the closed content's Show completes.
		sprBlocker.gameObject.SetActive(false);
		animating = false;
	}

	IEnumerator AnimToOpen(){
		DOTween.To(()=> window.dimensions, x=> window.dimensions = x, new Vector2(window.dimensions.x, openedWindowSizeY), .4f);
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundDialogIn);
		goButton.transform.DOLocalMoveY(-openedWindowSizeY / 100f, .4f);
		sprBlocker.gameObject.SetActive(true);
		// The blocker is made transparent before fading in, so it does not flash at full alpha.
		sprBlocker.color = sprBlocker.SetAlphaColor(0f);
		sprBlocker.DOFade(1f, .4f);
		HideStateData(State.Closed);
		yield return StartCoroutine(goClosedState.Hide());
		goClosedState.gameObject.SetActive(false);
		goOpenedState.gameObject.SetActive(true);
		InitStateData(currState);
		sprButtonIcon.SetSprite(imgIconOpen);
		yield return StartCoroutine(goOpenedState.Show());
		animating = false;
		
	}

	public virtual void OnButtonClicked()
	{
		// Clicks are ignored while the sub-screen is scrolling; otherwise they toggle with
		// animation, which SetState drops if one is already running.
		if (SubScreenController.IsScrolling)
		{
			return;
		}

		if (currState == State.Closed)
		{
			SetState(State.Opened, true);
		}
		else
		{
			SetState(State.Closed, true);
		}
	}
}
