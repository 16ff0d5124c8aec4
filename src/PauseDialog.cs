/*
 * Pause dialog whose buttons report Continue or Menu; it has no title or message, so both setters
 * do nothing.
 */
using UnityEngine;

public class PauseDialog : BaseDialog
{            
    public void OnContinueClicked()
    {
        onClickAction(ResultState.Continue);
    }

    public void OnMenuClicked()
    {
        onClickAction(ResultState.Menu);
    }

	public override void SetMessage(string message)
	{
	}

	public override void SetTitle(string title)
	{
	}
}
