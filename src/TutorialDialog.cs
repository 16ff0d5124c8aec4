/*
 * Single-button text dialog: SetTitle and SetMessage write straight to its text objects, and its
 * button reports Negative.
 */
using UnityEngine;
using SmartLocalization.Editor;

public class TutorialDialog : BaseDialog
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

    private void OnButtonPressed()
    {
        onClickAction(ResultState.Negative);
    }
}
