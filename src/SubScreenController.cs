/*
 * Lays out three sub-screens in a horizontal row, one screen width apart, and slides all of them
 * together. Init places the row so that the chosen screen sits at x 0. Update turns mouse or touch
 * drags into per-frame shifts, and on release either moves to a neighbour or snaps back through
 * ChangeScreen. The static IsScrolling flag lets tap handlers elsewhere ignore a press that was
 * really a drag. subscrOffX is set in Awake, so Init depends on it having run first.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Главное меню состоит из нескольких скринов прокрутка между ними реализуется в данном контроллере
/// </summary>
public class SubScreenController : MonoBehaviour
{
	// скрины
	[SerializeField]
	private SubScreen scrArcade;

	[SerializeField]
	private SubScreen scrEndless;

	[SerializeField]
	private SubScreen scrBonus;

	[SerializeField]
	private ControlsPanel controlsPanel;

	[SerializeField]
	private GameObject swipeBlocker;

	// ширина скрина
	private float subscrOffX;

	private Item activeItem;
	private SubScreen activeScreen;

	// параметры прокрутки
	private float startX;
	private float diff;
	private float prevDiff;
	public static bool IsScrolling = false;

	void Awake()
	{
		Vector3 screenTopRight = Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 0));
		// When the camera is centred on x 0, twice the right edge equals the visible width.
		subscrOffX = screenTopRight.x * 2f;
	}

	public void Init(Item active, ScreenManager manager)
	{
		IsScrolling = false;
		activeItem = active;
		float activeScreenPosition = 0;

		switch (active)
		{
			case Item.Arcade:
				activeScreen = scrArcade;
				break;
			case Item.Endless:
				activeScreenPosition = subscrOffX;
				activeScreen = scrEndless;
				break;
			case Item.Bonus:
				activeScreenPosition = -subscrOffX;
				activeScreen = scrBonus;
				break;
			default:
				break;
		}

		// The order is Endless, Arcade, Bonus from left to right. Example with width W and Endless
		// active: Endless lands at 0, Arcade at W and Bonus at 2W.
		scrArcade.Init(new Vector2(0 + activeScreenPosition, 0), manager);
		scrEndless.Init(new Vector2(-subscrOffX + activeScreenPosition, 0), manager);
		scrBonus.Init(new Vector2(subscrOffX + activeScreenPosition, 0), manager);

		controlsPanel.Init(active);

		activeScreen.OnSetActive();
	}

	public void ChangeScreen(Item target)
	{
		activeItem = target;

		SubScreen prevActiveScreen = activeScreen;

		float activeScreenPos = 0;
		switch (target)
		{
			case Item.Arcade:
				activeScreenPos = scrArcade.transform.localPosition.x;
				activeScreen = scrArcade;
				break;
			case Item.Endless:
				activeScreenPos = scrEndless.transform.localPosition.x;
				activeScreen = scrEndless;
				break;
			case Item.Bonus:
				activeScreenPos = scrBonus.transform.localPosition.x;
				activeScreen = scrBonus;
				break;
			default:
				break;
		}

		// Subtracting the target's current x from every screen brings the target to 0 and keeps
		// the spacing; each move lasts 0.2 s.
		scrArcade.transform.DOLocalMoveX(scrArcade.transform.localPosition.x - activeScreenPos, 0.2f);
		scrEndless.transform.DOLocalMoveX(scrEndless.transform.localPosition.x - activeScreenPos, 0.2f);
		scrBonus.transform.DOLocalMoveX(scrBonus.transform.localPosition.x - activeScreenPos, 0.2f);
	
		controlsPanel.ChangeAnim(target);

		// OnSetActive fires only on a real change, so a snap back does not trigger it again.
		if (activeScreen != prevActiveScreen)
		{
			activeScreen.OnSetActive();
		}
	}
	
	void Update ()
	{
		// While the blocker is active, drag input is ignored entirely.
		if (swipeBlocker.activeSelf) return;

		if (Input.GetMouseButtonDown(0))
		{
			startX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			prevDiff = 0;
			IsScrolling = false;
		}	

		if (Input.GetMouseButton(0))
		{
			// diff is measured from the press, so only its change since the last frame is applied;
			// for example diff values 0.3 then 0.8 move the screens by 0.3 and then 0.5.
			diff = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - startX;

			MoveScreens(diff - prevDiff);

			prevDiff = diff;

			// A drag longer than 0.5 units counts as a scroll for tap suppression, while switching
			// screens needs at least 1 unit.
			if (Mathf.Abs(diff) > 0.5f)
			{
				IsScrolling = true;
			}
		}	

		if (Input.GetMouseButtonUp(0))
		{
			// A rightward drag (diff greater than 0) brings in the screen on the left.
			if (Mathf.Abs(diff) >= 1f)
			{
				if (diff > 0)
				{
					MoveLeft();
				}
				else
				{
					MoveRight();
				}
			}
			else
			{
				// A short drag returns the current screen to x 0.
				ChangeScreen(activeItem);
			}

			startX = 0;
			diff = 0;
			prevDiff = 0;
		}	
	}

	private void MoveScreens(float delta)
	{
		scrArcade.transform.localPosition = new Vector3(scrArcade.transform.localPosition.x + delta,
														scrArcade.transform.localPosition.y,
														scrArcade.transform.localPosition.z);
		scrBonus.transform.localPosition = new Vector3(scrBonus.transform.localPosition.x + delta,
													   scrBonus.transform.localPosition.y,
													   scrBonus.transform.localPosition.z);
		scrEndless.transform.localPosition = new Vector3(scrEndless.transform.localPosition.x + delta,
														 scrEndless.transform.localPosition.y,
														 scrEndless.transform.localPosition.z);
	}

	/// <summary>
	/// Endless is the leftmost screen, so a further left move stays on it; from Bonus the move goes
	/// to Arcade.
	/// </summary>
	private void MoveLeft()
	{
		if (activeItem == Item.Endless || activeItem == Item.Arcade)
		{
			ChangeScreen(Item.Endless);
		}
		else if (activeItem == Item.Bonus)
		{
			ChangeScreen(Item.Arcade);
		}
	}
	/// <summary>
	/// Mirror of MoveLeft: Bonus is the rightmost screen, and from Endless the move goes to Arcade.
	/// </summary>
	private void MoveRight()
	{
		if (activeItem == Item.Bonus || activeItem == Item.Arcade)
		{
			ChangeScreen(Item.Bonus);
		}
		else if (activeItem == Item.Endless)
		{
			ChangeScreen(Item.Arcade);
		}
	}

	public void OnBackPressed()
	{
		activeScreen.OnBackPressed();
	}

	public enum Item
	{
		Arcade,
		Endless,
		Bonus
	}
}
