/*
 * Owns the game's dialog instances and routes all showing and closing through one active dialog.
 * Each Show method uses Init to record the close callback, the result for a background click, the
 * dialog type and the dialog itself, then calls that dialog's Show with OnDialogCallback. Every
 * close path, whether a dialog button, Hide or a background click, ends in HideAndCallback. That
 * coroutine hides the dialog, clears the active state and only then calls the caller's callback.
 */
using System.Collections;
using UnityEngine;

public class DialogController : MonoBehaviour 
{
    public enum DialogType
    {
        None,
        Pause,
        Text,
        Settings,
        TwoButton
    }

    public delegate void DialogAction(BaseDialog.ResultState result);

    [SerializeField]
    private BaseDialog dialogPause;

    [SerializeField]
    private BaseDialog dialogTutorial;

    [SerializeField]
    private BaseDialog dialogSettings;

    [SerializeField]
    private BaseDialog dialogTwoButton;

    private BaseDialog activeDialog;
    private DialogType currDialog;
    /// <summary>
    /// Result reported when the dimmed background is clicked instead of a button.
    /// </summary>
    private BaseDialog.ResultState backgroundResult;

    protected DialogAction onDialogClose;

    private void Awake()
    {
        dialogPause.OnStart();
        dialogTutorial.OnStart();
        dialogSettings.OnStart();

        activeDialog = null;
        currDialog = DialogType.None;
    }

    public void ShowPause(DialogAction onDialogClose, BaseDialog.ResultState resultBackground)
    {
        Init(onDialogClose, resultBackground, DialogType.Pause, dialogPause);
        dialogPause.Show(OnDialogCallback);
    }

    public void ShowSettings(DialogAction onDialogClose, BaseDialog.ResultState resultBackground)
    {
        Init(onDialogClose, resultBackground, DialogType.Settings, dialogSettings);
        dialogSettings.Show(OnDialogCallback);
    }

    public void ShowText(DialogAction onDialogClose, BaseDialog.ResultState resultBackground, string title, string message, bool twoButtons = false)
    {
        if(!twoButtons)
        {
            // Show runs before the texts are set. Both variants report DialogType.Text.
            Init(onDialogClose, resultBackground, DialogType.Text, dialogTutorial);
            dialogTutorial.Show(OnDialogCallback);
            dialogTutorial.SetMessage(message);
            dialogTutorial.SetTitle(title);
        }
        else
        {
            Init(onDialogClose, resultBackground, DialogType.Text, dialogTwoButton);
            dialogTwoButton.Show(OnDialogCallback);
            dialogTwoButton.SetMessage(message);
            dialogTwoButton.SetTitle(title);
        }

    }

    public void Hide(BaseDialog.ResultState result)
    {
        OnDialogCallback(result);
    }

    public DialogType GetDialogOnScreen()
    {
        return currDialog;
    }

    private void Init(DialogAction onDialogClose, BaseDialog.ResultState resultBackground, DialogType type, BaseDialog dialog)
    {
        backgroundResult = resultBackground;
        this.onDialogClose = onDialogClose;
        currDialog = type;
        activeDialog = dialog;
    }

    private void OnDialogCallback(BaseDialog.ResultState result)
    {
        StartCoroutine(HideAndCallback(result));
    }

    private IEnumerator HideAndCallback(BaseDialog.ResultState result)
    {
        // Only an Active dialog closes, so clicks or Escape presses during the in or out tween,
        // and a second click after the first, are ignored.
        if(activeDialog != null && activeDialog.CurrState == BaseDialog.State.Active)
        {
            yield return StartCoroutine(HideCoroutine());

            // Called after HideCoroutine clears activeDialog and currDialog, so this callback can
            // open another dialog without that dialog's state being reset.
            if (onDialogClose != null)
                onDialogClose(result);
        }
    }

    private IEnumerator HideCoroutine()
    {
        // Waits for the duration the dialog's Hide returns, which is 0.3 seconds for BaseDialog.
        yield return new WaitForSeconds(activeDialog.Hide());

        activeDialog = null;
        currDialog = DialogType.None;
    }
    
    private void OnBackgroundClicked()
    {
        OnDialogCallback(backgroundResult);   
    }
}
