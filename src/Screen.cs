/*
 * Base for game screens that ScreenManager shows and hides. Show activates the object, prepares it
 * and waits for the show animation. Hide waits for the hide animation, cleans up and then
 * deactivates. Subclasses supply these four hooks.
 */
using UnityEngine;
using System.Collections;

public abstract class Screen : MonoBehaviour
{
	[SerializeField]
	private ScreenManager.ScreenType Type;
    [SerializeField]
    protected ScreenManager manager;
    [SerializeField]
    protected AnimationController animationController;
	
	protected abstract IEnumerator AnimationShow();
	protected abstract IEnumerator AnimationHide();

	protected abstract void BeforeAnimationShow();
	protected abstract void AfterAnimationHide();
    
	protected abstract void OnBackPressed();

    public ScreenManager.ScreenType getScreenType()
    {
		return Type;
    }

	private void Update()
	{
		// Escape closes a pause dialog with Continue and any other dialog with Negative. It calls
		// OnBackPressed only when no dialog is up.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(manager.dialogController.GetDialogOnScreen() == DialogController.DialogType.Pause)
			{
				manager.dialogController.Hide(BaseDialog.ResultState.Continue);	
			}	
			else if(manager.dialogController.GetDialogOnScreen() != DialogController.DialogType.None)
			{
				manager.dialogController.Hide(BaseDialog.ResultState.Negative);			
			}
			else
			{
				OnBackPressed();
			}
		}
	}

    /* Public Methods */
    public virtual IEnumerator Show() 
    {
		gameObject.SetActive(true);
		BeforeAnimationShow();
		yield return StartCoroutine(AnimationShow());
    }

    public virtual IEnumerator Hide()
    {        
		yield return StartCoroutine(AnimationHide());
		AfterAnimationHide();
		gameObject.SetActive(false);
    }

	public DialogController GetDialogController()
	{
		return manager.dialogController;
	}
}
