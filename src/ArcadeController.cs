/*
 * Runs the level-based mode on top of GameplayController. InitLevel sets up the throw queue,
 * circle, obstacles and positioner from the Level data, and each click throws a dot. Every landed
 * dot is checked against the circle's current colour. A collision or a colour mismatch ends the
 * round as a loss, and landing the last dot with a matching colour ends it as a win. SetGameOver
 * stops movement and plays the matching end sequence before notifying the screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;

public class ArcadeController : GameplayController
{
	[SerializeField] ParticleSystem particlesWin;

	protected override void InitLevel (Level lvl)
	{
		throwController.Init (dotsPool.GetDots(lvl.throwDotColors.Count), lvl.throwDotColors, false);
		// Circle dots and throw dots both come from the same pool, sized by the level's lists.
		circle.Init (lvl.circle, dotsPool.GetDots(lvl.circle.dots.Count), 0);

		obstacleController.Init (lvl.circle.obstacles);
		obstacleCircleController.Init (lvl.circleObstacles, lvl.circle.changeRotationOnThrow);

		positionerController.Init (lvl.circle.positioner);

		SetMove (false, 0);
	}

	protected override void OnUserClick()
	{
		throwController.ThrowDot (positionerController, false);
	}

	protected override void HandleThrowCollision(GameDot dot, Collider2D[] others)
	{
		// Any collision during a throw ends the game, after the base handling has run.
		base.HandleThrowCollision (dot, others);
		SetGameOver (GameOverType.Collision);
	}

	protected override void HandleThrowCompleted(GameDot dot)
	{
		circle.AddDot (dot);
		obstacleCircleController.ChangeRotation ();

		// The colour is compared after AddDot, so a wrong dot is already part of the circle when
		// it is recoloured over the cover's fade duration.
		if (dot.ColorType != circle.GetCurrentColor ()) {
			SoundManager.Instance.PlaySound (SoundManager.Instance.soundCircleLose);
			float fade = circle.CoverController.FadeOut ();
			dot.AnimateColor (circle.GetCurrentColor(), fade);
			SetGameOver (GameOverType.Color);
		} else if (throwController.WasLastThrown()) {
			SetGameOver (GameOverType.Win);
		}
	}

	/// <summary>
	/// Empty, so connecting dots has no effect in this mode.
	/// </summary>
	protected override void HandleConnectCompleted(GameDot dot)
	{
	}

	protected override void SetGameOver(GameOverType overType)
	{
		SetMove (false, 0);
		StartCoroutine (OverCoroutine (overType));
	}

	/// <summary>
	/// On a win, each wait uses the duration returned by the circle animation, so the next step
	/// starts after it ends. A loss waits a fixed half second.
	/// </summary>
	IEnumerator OverCoroutine(GameOverType overType)
	{
		if (overType == GameOverType.Win) {
			circle.OrderDots ();
			yield return new WaitForSeconds (circle.CoverController.FadeOut ());

			SoundManager.Instance.PlaySound (SoundManager.Instance.soundCircleWin);

			float dotsAnim = circle.AnimateWinDots ();
			yield return new WaitForSeconds (dotsAnim);

			particlesWin.Play ();

			yield return new WaitForSeconds (circle.AnimateWinCircle ());
			screen.SetWin ();
		} else {
			yield return new WaitForSeconds(0.5f);
			screen.SetLose();
		}
	}

	protected override void CheckTutorial ()
	{
		// In bonus mode the tutorial is always off. Otherwise it shows only if the level has a
		// tutorial that was not yet seen.
		if (ScreenManager.Instance.extras.GetBool (Keys.KEY_BONUS_MODE)) {	
			isTutorial = false;
		} else {
			tutorial = DataController.Tutorials.GetTutorialAtLevel (level);
			isTutorial = tutorial != null && !DataController.PlayerData.WasTutorialSeen (level);
		}
	}
}
