/*
 * Drives one circle in play: it builds colour layers, starting dots, rotation speeds and covers
 * from a Circle definition, spins the dot holder each frame while moving, and decides whether a
 * dot joins same-coloured neighbours. CheckJoin relies on circleDots being sorted by Degrees and
 * uses each dot's IsChecked flag as scratch state, so it clears the flags before walking. Init
 * must run before AddDot, SetMove(true) or CheckJoin, since it creates the dot list and the
 * rotation helper.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class CircleControl : MonoBehaviour
{

	[SerializeField]
	private GameObject rotationParent;
	[SerializeField]
	private GameObject dotsParent;
	[SerializeField]
	private CircleColorsControl colorsController;
	[SerializeField]
	private CoverControl coverController;

	CircleRotationHelper rotationHelper;

	[SerializeField]
	private tk2dSprite sprShine;
	[SerializeField]
	private tk2dSprite sprBg;

	bool bMove;
	List<GameDot> circleDots;
	List<GameDot> toConnect;

	/// <summary>
	/// Set by CheckJoin; targetRainbowColor below keeps the colour chosen for the last successful
	/// rainbow join.
	/// </summary>
	GameDot target;
	int targetRainbowColor;

	public CoverControl CoverController
	{
		get
		{
			return coverController;
		}
	}

	public void Init(Circle circleDef, List<GameDot> startDots, float diffY = 0f)
	{

		colorsController.transform.localScale = Vector3.one;
		sprShine.transform.localScale = Vector3.one;
		sprBg.transform.localScale = Vector3.one;
		bMove = false;
		if (circleDots == null)
			circleDots = new List<GameDot>();

		circleDots.Clear();

		// The colour layers are set up before the dots because, with matchStartDotsColor, each dot
		// takes the current colour inside the loop.
		colorsController.Init(circleDef.pattern, circleDef.colorsLayer1, circleDef.colorRottDiff, circleDef.pattern2, circleDef.colorsLayer2, circleDef.colorRottDiff2, circleDef.circleImgDecors);


		for (int i = 0; i < circleDef.dots.Count; i++)
		{
			rotationParent.transform.rotation = Quaternion.identity;
			// Each dot is set up with the rotation parent turned to 360 minus the dot's angle, and
			// the parent is reset to identity after the loop; startDots needs at least as many
			// entries as circleDef.dots.
			rotationParent.transform.rotation = Quaternion.Euler(0f, 0f, 360 - circleDef.dots[i]);

			if (!circleDef.matchStartDotsColor)
			{
				startDots[i].Init(ColorsController.ID_STANDARD, true, string.Empty, circleDef.dots[i]);
			}
			else
			{
				startDots[i].Init(colorsController.GetCurrentColor(0f), true, string.Empty, circleDef.dots[i]);
			}

			startDots[i].InitPosition(dotsParent.transform, new Vector3(0f, -2.4f - diffY, 0f), true);                      
			circleDots.Add(startDots[i]);
		}

		if (rotationHelper == null)
		{
			rotationHelper = new CircleRotationHelper();
		}

		// timeRotations selects a speed that ramps with elapsed time; otherwise the helper cycles
		// through a list of speeds, on a timer or on each added dot.
		if (circleDef.timeRotations)
		{
			rotationHelper.Init(circleDef.minRotation, circleDef.maxRotation, circleDef.stepRotation);
		}
		else
		{
			rotationHelper.Init(circleDef.rotations, circleDef.seconds, circleDef.changeRotationOnThrow);
		}

		coverController.Init(circleDef.coverParts, circleDef.coverRotation, circleDef.changeRotationOnThrow);

		rotationParent.transform.rotation = Quaternion.identity;
	}

	public void ShowCoverForSec(float degrees, float time)
	{
		coverController.ShowOneForSec(degrees, time);
	}

	public void AddDot(GameDot dot)
	{
		dot.AddToCircle(dotsParent.transform, true);
		circleDots.Add(dot);
		// With change-on-throw, every added dot steps both the circle's speed index and the
		// cover's to the next entry, wrapping to the first.
		if (rotationHelper.ChangeOnThrow)
		{
			rotationHelper.ForceChangeRotation();
			coverController.ForceChangeRotation();
		}
	}

	public void SetMove(bool val)
	{
		bMove = val;
		coverController.SetMove(val);
	}

	public List<GameDot> CircleDots
	{
		get
		{
			return circleDots;
		}
	}

	public GameDot Target
	{
		get
		{
			return target;
		}
	}

	public int GetCurrentColor(float diff = 0f)
	{
		return colorsController.GetCurrentColor(diff);
	}

	public int GetColorByAngle(float angle) 
	{
		return colorsController.GetColorByAngle(angle);
	}

	public float AnimateWinDots()
	{
		// Staggers the pulses over half a second: with 5 children under dotsParent the step is 0.1
		// s, so the fifth dot starts at 0.4 s. The step uses the child count, not
		// circleDots.Count.
		float delay = 0.5f / dotsParent.transform.childCount;

		int i = 0;
		foreach (var item in circleDots)
		{
			item.AnimateScale(2, delay * i);
			i++;
		}

		return 0.6f;
	}

	public float AnimateWinCircle()
	{
		// Each scale reaches 1.35 in 0.25 s and returns, 0.5 s in all because of the two yoyo
		// loops.
		colorsController.transform.DOScale(Vector3.one * 1.35f, 0.25f).SetLoops(2, LoopType.Yoyo);
		sprShine.transform.DOScale(Vector3.one * 1.35f, 0.25f).SetLoops(2, LoopType.Yoyo);
		sprBg.transform.DOScale(Vector3.one * 1.35f, 0.25f).SetLoops(2, LoopType.Yoyo);

		return 0.8f;
	}

	public void OrderDots()
	{
		// Sorting by angle makes list neighbours ring neighbours, with the two ends wrapping into
		// each other.
		circleDots = circleDots.OrderBy(o => o.Degrees).ToList();      
	}

	public void AddDotEndless(GameDot dot)
	{
		dot.AddToCircle(dotsParent.transform, true);
		circleDots.Add(dot);
	}

	public bool CheckJoin(GameDot targetDot, bool player2 = false)
	{
		// With fewer than three dots there cannot be a target plus two matches.
		if (circleDots.Count < 3)
			return false;

		target = targetDot;

		OrderDots();

		for (int i = 0; i < circleDots.Count; i++)
		{
			circleDots[i].IsChecked = false;
		}

		int idx = circleDots.IndexOf(targetDot);
		circleDots[idx].IsChecked = true;

		if (toConnect == null)
			toConnect = new List<GameDot>();
		else
			toConnect.Clear();

		int idxCheck;
		bool bStop = false;
		int step = 1;
		// Walks forward round the ring, taking matching dots until a mismatch or an already
		// checked dot; targetDot must be in circleDots. Example: colours R,R,B,R,R with the target
		// at 0 take index 1 and stop at the blue at 2; the backward walk takes 4 and 3, then stops
		// at 2, now checked, giving three dots.
		while (!bStop)
		{
			idxCheck = idx + step;
			if (idxCheck >= circleDots.Count)
			{
				idxCheck -= circleDots.Count;
			}
			if (CheckDotColor(idxCheck, targetDot.ColorType))
			{
				circleDots[idxCheck].connectDirection = Vector3.back;
				toConnect.Add(circleDots[idxCheck]);
				step++;				
				// A rainbow target matches anything but takes only one neighbour on each side.
				if (targetDot.ColorType == ColorsController.RAINBOW)
					bStop = true;
			}
			else
			{
				bStop = true;
			}
		}

		bStop = false;
		step = 1;
		// IsChecked keeps the backward walk from retaking a dot the forward walk already took when
		// the two meet.
		while (!bStop)
		{
			idxCheck = idx - step;
			if (idxCheck < 0)
			{
				idxCheck += circleDots.Count;
			}
			if (CheckDotColor(idxCheck, targetDot.ColorType))
			{
				circleDots[idxCheck].connectDirection = Vector3.forward;
				toConnect.Add(circleDots[idxCheck]);
				step++;				
				if (targetDot.ColorType == ColorsController.RAINBOW)
					bStop = true;
			}
			else
			{
				bStop = true;
			}
		}

		// At least two matched neighbours, not counting the target, are needed for a join.
		if (toConnect.Count > 1)
		{
			for (int i = 0; i < toConnect.Count; i++)
			{
				toConnect[i].StartToRotateToTarget(i, targetDot.Degrees, rotationParent.transform, player2);               
			}
			if (targetDot.ColorType == ColorsController.RAINBOW)
			{
				// For a rainbow target the chosen colour is that of the matched dot with the smallest
				// DegreesDiff, which is only known after StartToRotateToTarget.
				float minDiff = float.MaxValue;
				int minIndex = 0;
				for (int i = 0; i < toConnect.Count; i++)
				{
					if (toConnect[i].DegreesDiff < minDiff)
					{
						minDiff = toConnect[i].DegreesDiff;
						minIndex = i;
					}
				}
				// Only a successful rainbow join updates this; otherwise GetTargetRainbowColor
				// keeps returning the previous value.
				targetRainbowColor = toConnect[minIndex].ColorType;
			}
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Every dot looked at is marked checked, match or not, so the dot that ends one walk also ends
	/// the other. A rainbow colour matches any unchecked dot.
	/// </summary>
	bool CheckDotColor(int idx, int color)
	{
		if (color == ColorsController.RAINBOW && !circleDots[idx].IsChecked)
		{
			circleDots[idx].IsChecked = true;
			return true;
		}

		if (circleDots[idx].ColorType == color && !circleDots[idx].IsChecked)
		{
			circleDots[idx].IsChecked = true;
			return true;
		}
		else
		{
			circleDots[idx].IsChecked = true;
			return false;
		}
	}

	public int GetTargetRainbowColor()
	{
		return targetRainbowColor;
	}

	public void RemoveDot(GameDot dot)
	{
		circleDots.Remove(dot);
	}

	// Update is called once per frame
	void Update()
	{
		if (bMove)
		{
			// Speed is in degrees per second around z, scaled by smoothDeltaTime, while the
			// helper's timer advances by the raw deltaTime.
			rotationParent.transform.Rotate(Vector3.forward * Time.smoothDeltaTime * rotationHelper.GetCurrentSpeed());
			rotationHelper.AddTimeDelta(Time.deltaTime);
		}
	}
}
