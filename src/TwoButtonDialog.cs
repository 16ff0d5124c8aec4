/*
 * Text dialog with a title, a message and two buttons that report Positive or Negative to the
 * callback stored by Show.
 */
using UnityEngine;
using SmartLocalization.Editor;

public class TwoButtonDialog : BaseDialog
{        
	[SerializeField]
	private LocalizedTextPro3D textMessage;

	[SerializeField]
	private LocalizedTextPro3D textTitle;

	public override void SetMessage(string message)
	{
		textMessage.textObject.text = message;
	}

	public override void SetTitle(string title)
	{
		textTitle.textObject.text = title;
	}

	public void OnPositiveClick()
	{
		onClickAction(ResultState.Positive);
	}

	public void OnNegativeClick()
	{
		onClickAction(ResultState.Negative);
	}
}
