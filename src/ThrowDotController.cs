/*
 * Keeps the column of dots waiting to be thrown, stacked one unit apart downward from this object
 * with the next dot at y 0. In level mode, Init numbers the dots as a countdown and ThrowDot
 * advances currentThrow through the fixed list. In endless mode, InitEndless numbers them upward,
 * ThrowDotEndless removes the thrown dot and AddEndlessDot appends new ones. After each throw the
 * remaining dots tween up so the next one sits at the top.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ThrowDotController : MonoBehaviour
{
	private int totalDots;
	private int currentThrow;
	private int endlessNumber;
	private List<GameDot> dots;

	public void Init(List<GameDot> dots, List<int> colors, bool upDown = false)
	{
		// Keeps the caller's list itself, so removals and additions here change that list too.
		this.dots = dots;
		
		float currPos = 0;
		for (int i = 0; i < dots.Count; i++)
		{
			dots[i].InitPosition(transform, new Vector3(0, currPos, 0));
			// Labels count down: with 3 dots, the first shows 3 and the last shows 1.
			dots[i].Init(colors[i], false, (dots.Count - i).ToString(), 0);
			if(upDown)
			{
				dots[i].InitRotation(180);
                dots[i].player2 = true;
            }
			else
			{
				dots[i].InitRotation(0);
                dots[i].player2 = false;
            }
				
			currPos--;
		}

		totalDots = dots.Count;
		currentThrow = 0;
	}

	public void InitEndless(List<GameDot> dots, List<int> colors, bool upDown = false)
	{
		this.dots = dots;

		float currPos = 0;
		for (int i = 0; i < dots.Count; i++)
		{
			endlessNumber = i + 1;
			dots[i].InitPosition(transform, new Vector3(0, currPos, 0));
			dots[i].InitRotation(0);
			dots[i].Init(colors[i], false, endlessNumber.ToString(), 0);
			currPos--;

			if(upDown)
			{
				dots[i].InitRotation(180);
			}
				
			else
			{
				dots[i].InitRotation(0);
			}
				
		}
	}

	public void ThrowDot(PositionerController pc, bool upDown = false)
	{
		// Once all dots are thrown, further calls do nothing; WasLastThrown reports this state.
		if (currentThrow < totalDots)
		{
			dots[currentThrow].PlaySound(SoundManager.Instance.soundPin);
			dots[currentThrow++].Throw(pc, upDown);
			float currPos = 0;
			for (int i = currentThrow; i < dots.Count; i++)
			{
				dots[i].transform.DOLocalMoveY(currPos, 0.1f);
				currPos--;
			}
		}
	}
	public void ThrowDotEndless(PositionerController pc, bool upDown = false)
	{
		dots[0].PlaySound(SoundManager.Instance.soundPin);
		dots[0].Throw(pc, upDown);
		dots.RemoveAt(0);
		for (int i = 0; i < dots.Count; i++)
		{
			dots[i].transform.DOLocalMoveY(-i, 0.1f);
		}
	}
	public void AddEndlessDot(GameDot dot, int color, bool updown = false)
	{
		dots.Add(dot);
		endlessNumber++;
		dot.InitPosition(transform, new Vector3(0, (dots.Count-1)*-1, 0));
		dot.Init(color, false, endlessNumber.ToString(), 0);
		if(updown)
		{
			dot.InitRotation(180);
		}
		else
		{
			dot.InitRotation(0);
		}
	}
    
	public void StepBack(GameDot dot)
	{
		dots.Insert(0,dot);
		dots[0].transform.parent = transform;
		dots[0].transform.DOLocalMoveY(0f, 0.5f).SetDelay(0.2f);
		for (int i = 1; i < dots.Count; i++)
		{
			dots[i].transform.DOLocalMoveY(i * -1, 0.4f).SetDelay(0.2f);
		}
	}

	public bool WasLastThrown()
	{
		return currentThrow >= totalDots;
	}

	public void AddDotArcade(GameDot dot, bool updown)
	{
		// Places the dot just below the unthrown ones. With 5 dots and 2 thrown, it goes to y -3.
		dot.InitPosition(transform, new Vector3(0, -1 * (dots.Count - currentThrow), 0));
		dot.Init(dot.ColorType, false, dot.Number, 0);
		if(updown)
			dot.InitRotation(180);
		else
			dot.InitRotation(0);
		dots.Add(dot);
		totalDots = dots.Count;
	}

	public void SetMega(int idx, int val)
	{
		dots[idx].SetMega(val);
	}

	public bool ModifyNextDot(int colorType, int val = 0)
	{
		// Recolors the dot three places behind the next throw: with currentThrow 2 and 8 dots,
		// that is index 5. If fewer dots remain, the last dot is recolored instead, and the method
		// returns false when none are left.
		if(currentThrow + 3 < dots.Count)
		{
			dots[currentThrow + 3].SetColorType(colorType);
			return true;
		}
		else if(currentThrow < dots.Count)
		{
			dots[dots.Count - 1].SetColorType(colorType);
			return true;
		}

		return false;
	}
}
