/*
 * Moves a single tab between opened and closed. Each state has its own local Y position, icon
 * scale and label alpha. Init applies them instantly, while ChangeState tweens to them over 0.2 s
 * and reports whether anything changed.
 */
using UnityEngine;
using DG.Tweening;
using SmartLocalization;

public class TabItem : MonoBehaviour {

	public enum State{
		Opened,
		Closed
	}

	[SerializeField]
	private float closedPositionY;
	[SerializeField]
	private float openedPositionY;
	[SerializeField]
	private float openIconScale;
	[SerializeField]
	private float closedIconScale;

	[SerializeField]
	private tk2dSprite sprIcon;
	[SerializeField]
	private SmartLocalization.Editor.LocalizedTextPro3D text;


	private State currState;

	public State CurrState
	{
		get
		{
			return currState;
		}
	}

	public void Init(State s)
	{
		currState = s;
		if (s == State.Closed)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, closedPositionY, transform.localPosition.z);
			
			text.textObject.color = text.textObject.SetAlphaColor(0f);
			
			sprIcon.scale = Vector3.one * closedIconScale;
		}
		else
		{
			transform.localPosition = new Vector3(transform.localPosition.x, openedPositionY, transform.localPosition.z);

			text.textObject.color = text.textObject.SetAlphaColor(1f);

			sprIcon.scale = Vector3.one * openIconScale;
		}
	}

	public bool ChangeState(State newState)
	{
		// Returning false on no change lets TabController skip its sound and scroll.
		if(newState == currState)
		{
			return false;
		}

		// The state switches before the tweens run, so CurrState reports the target during the 0.2
		// s animation.
		currState = newState;
		if (newState == State.Opened)
		{
			transform.DOLocalMoveY(openedPositionY, 0.2f);
			sprIcon.DOScale(Vector3.one * openIconScale, 0.2f);
			text.textObject.DOFade(1f, 0.2f);
		}
		else
		{
			transform.DOLocalMoveY(closedPositionY, 0.2f);
			sprIcon.DOScale(Vector3.one * closedIconScale, 0.2f);
			text.textObject.DOFade(0f, 0.2f);
		}

		return true;
	}
}
