/*
 * Represents one level button. An Init overload sets its number or label, stage, bonus path and
 * lock state, then leaves every part hidden. Show and Hide reveal or hide it after a delay through
 * coroutines. OnClicked either opens the level through ScreenManager or shows a locked dialog. An
 * empty bonusPath marks a regular level, and any other value marks a bonus level.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class LevelButtonItem : MonoBehaviour {

	public enum State{
	    Locked,
		Completed,
		Current
	}

	[SerializeField]
	private TextMeshPro textNumber;
	[SerializeField]
	private tk2dSprite sprLock;
	[SerializeField]
	private tk2dSprite sprBg;

	private int number = 0;
	private int stage;
	private string bonusPath;
	private State currState;

	public void Init(int number, State state, int stage, string bonusPath = ""){
		// Cancels any Show or Hide still waiting from earlier use, so a stale delayed coroutine
		// cannot reveal or hide the button after it is reinitialised.
		StopAllCoroutines ();
		this.number = number;
		this.bonusPath = bonusPath;
		this.stage = stage;
		this.currState = state;

		sprBg.gameObject.SetActive (true);

		// Completed and Current differ only in background sprite; Locked gets no text, and its
		// lock icon is turned on in ShowCoroutine.
		if (state == State.Completed) {
			textNumber.gameObject.SetActive (true);
			sprBg.SetSprite ("level_buttons/1");
			textNumber.text = number.ToString ();
		} else if (state == State.Current) {
			textNumber.gameObject.SetActive (true);
			textNumber.text = number.ToString ();
			sprBg.SetSprite ("level_buttons/2");
		} else{
			sprBg.SetSprite ("level_buttons/0");
		}

		// Every part ends hidden whatever the state, so the button stays invisible until Show is
		// called.
		sprBg.gameObject.SetActive (false);
		textNumber.gameObject.SetActive (false);
		sprLock.gameObject.SetActive (false);
	}

	public void Init(int number, string label, State state, float positionY, int stage, string bonusPath = ""){
		StopAllCoroutines ();
		this.number = number;
		this.currState = state;
		this.stage = stage;
		this.bonusPath = bonusPath;

		// This overload shows a free label instead of the number at a fixed font size, and moves
		// the button to positionY while keeping x and z.
		textNumber.fontSize = 4.5f;

		transform.localPosition = new Vector3(transform.localPosition.x, positionY, transform.localPosition.z);

		sprBg.gameObject.SetActive (true);

		if (state == State.Completed) {
			textNumber.gameObject.SetActive (true);
			sprBg.SetSprite ("level_buttons/1");
			textNumber.text = label;
		} else if (state == State.Current) {
			textNumber.gameObject.SetActive (true);
			textNumber.text = label;
			sprBg.SetSprite ("level_buttons/2");
		} else{
			sprBg.SetSprite ("level_buttons/0");
		}

		sprBg.gameObject.SetActive (false);
		textNumber.gameObject.SetActive (false);
		sprLock.gameObject.SetActive (false);
	}

	public void Show(float delay){
		StartCoroutine (ShowCoroutine (delay));
	}

	public void Hide(float delay){
		StartCoroutine (HideCoroutine (delay));
	}

	IEnumerator ShowCoroutine(float delay){
		yield return new WaitForSeconds (delay);
		sprBg.gameObject.SetActive (true);
		if (currState == State.Locked) {
			sprLock.gameObject.SetActive (true);
		} else {
			textNumber.gameObject.SetActive (true);
		}
	}

	IEnumerator HideCoroutine(float delay){
		yield return new WaitForSeconds (delay);
		sprBg.gameObject.SetActive (false);
		sprLock.gameObject.SetActive (false);
		textNumber.gameObject.SetActive (false);
	}

	public void OnClicked(){
		if (bonusPath == string.Empty) {
			// Levels are numbered across episodes: with 20 levels per episode, stage 3 and number
			// 5 give level 45.
			int totalLevel = (this.stage - 1) * LevelHelper.LEVELS_IN_EPISODE + this.number;
			if (currState == State.Locked) {
				ScreenManager.Instance.dialogController.ShowText(null, BaseDialog.ResultState.Negative, SmartLocalization.LanguageManager.Instance.GetTextValue("Dialog.LevelLocked.Title"), 
					SmartLocalization.LanguageManager.Instance.GetTextValue("Dialog.LevelLocked.Message"), false);
			} else {
				SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
				ScreenManager.Instance.InitLevelData(totalLevel, false, string.Empty);
				ScreenManager.Instance.mainScreenItem = SubScreenController.Item.Arcade;
				ScreenManager.Instance.changeScreen(ScreenManager.ScreenType.Game);
			}
		} else {
			if (currState == State.Locked) {
				ScreenManager.Instance.dialogController.ShowText(null, BaseDialog.ResultState.Negative, SmartLocalization.LanguageManager.Instance.GetTextValue("Dialog.LevelLocked.Title"), 
					SmartLocalization.LanguageManager.Instance.GetTextValue("Dialog.LevelLocked.Message"), false);
			} else {
				SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
				// Bonus levels pass number directly, not the cross-episode total, together with
				// the bonus path.
				ScreenManager.Instance.InitLevelData(this.number, true, bonusPath);
				ScreenManager.Instance.mainScreenItem = SubScreenController.Item.Bonus;
				ScreenManager.Instance.changeScreen(ScreenManager.ScreenType.Game);
			}
		}
	}
}
