/*
 * Window whose opened state holds tabs: opening resets them to the first tab, and leaving the
 * opened state animates their content out.
 */
using UnityEngine;

public class MultiplayerWindow : WindowController {

	[SerializeField]
	private TabController tabs;


	protected override void InitStateData(State currState)
	{
		if (currState == State.Closed)
		{
			return;
		}
		else
		{
			tabs.Init(0);

		}
	}

	protected override void HideStateData(State currState)
	{
		if (currState == State.Opened)
		{
			tabs.HideDataAnim();
		}
	}

}
