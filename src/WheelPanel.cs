/*
 * Runs a stage wheel of WheelItem slots and keeps a content panel on the centre stage. Dragging
 * turns all slots live, and release either steps the wheel one 45-degree notch or springs it back.
 * Each step relabels the slots at plus and minus 90 and passes the new centre stage to the content
 * controller.
 */
using UnityEngine;
using DG.Tweening;

public class WheelPanel : MonoBehaviour {

	[SerializeField]
	private WheelItem[] items;
	[SerializeField]
	private HorizontalScrollController contentController;

	private bool isClicked;
	private float startX;
	private float diff;
	private int currStage;
	private int totalStages;

	public void Init(int currStage){
		this.currStage = currStage;
		this.totalStages = LevelHelper.GetTotalEpisodes ();

		contentController.Init (this.currStage);

		// items[0] holds the current stage at 0 degrees. Slots 1 to 3 take earlier stages at 45,
		// 90, 135, and slots 4 to 6 take later ones at -45, -90, -135, wrapping within 1 to
		// totalStages: stage 1 of 10 gives 10, 9, 8 and 2, 3, 4.
		items [0].Init (this.currStage, 0);

		int stage = currStage;
		int itemIdx = 1;

		for (int i = 1; i < 4; i++) {
			stage--;
			if(stage == 0){
				stage = totalStages;
			}
			items [itemIdx].Init (stage, i * 45);
			itemIdx++;
		}

		stage = currStage;

		for (int i = 1; i < 4; i++) {
			stage++;
			if(stage > totalStages){
				stage = 1;
			}
			items [itemIdx].Init (stage, i * -45);
			itemIdx++;
		}
	}

	public void HideContentAnim()
	{
		contentController.HideAnim();
	}

	void SetOffsetOnSwipe(float val){
		for(int i = 0; i < items.Length; i++){
			items [i].SetOffset (val);
		}
	}

	void Update(){
		if (isClicked) {
			diff = Camera.main.ScreenToWorldPoint (Input.mousePosition).x - startX;
			SetOffsetOnSwipe (diff * -45 / 5);
		}
	}

	public void OnClick(){
		isClicked = true;
		diff = 0;
		startX = Camera.main.ScreenToWorldPoint (Input.mousePosition).x;
	}

	public void OnRelease(){
		isClicked = false;
		float offsetForChange = diff * -45 / 5;

		// A tap with no movement steps by which side of world x 0 it lands on. A drag steps only
		// past 10 degrees, just over one world unit at 9 degrees per unit; otherwise the wheel
		// springs back.
		if (diff == 0) {
			if (Camera.main.ScreenToWorldPoint (Input.mousePosition).x < 0) {
				SwipeRight ();
			} else {
				SwipeLeft ();
			}
		} 
		else if (offsetForChange < -10) { 
			SwipeRight ();
		} 
		else if (offsetForChange > 10) {
			SwipeLeft ();
		} 
		else {
			SwipeBack ();
		}
		
	}

	void SwipeLeft(){

		SoundManager.Instance.PlaySound(SoundManager.Instance.soundWheel);

		int leftHideNumber = 0;
		int rightHideNumber = 0;

		for (int i = 0; i < items.Length; i++) {
			items [i].SwipeLeft ();
			// Rotation already holds the new angle while the tween runs, so the slots at 45, 0 and
			// -45 give the new neighbours and centre stage; exact float checks hold because angles
			// stay multiples of 45.
			if (items [i].Rotation == 45f) {
				leftHideNumber = items[i].StageNumber;
			}
			if (items [i].Rotation == 0f) {
				currStage = items [i].StageNumber;
			}
			if (items [i].Rotation == -45f) {
				rightHideNumber = items[i].StageNumber;
			}
		}

		InitHidden (leftHideNumber, rightHideNumber);

		contentController.SwipeLeft (currStage);
	}

	void SwipeRight(){

		SoundManager.Instance.PlaySound(SoundManager.Instance.soundWheel);

		int leftHideNumber = 0;
		int rightHideNumber = 0;
		for (int i = 0; i < items.Length; i++) {
			items [i].SwipeRight ();
			if (items [i].Rotation == 45f) {
				leftHideNumber = items[i].StageNumber;
			}
			if (items [i].Rotation == 0f) {
				currStage = items [i].StageNumber;
			}
			if (items [i].Rotation == -45f) {
				rightHideNumber = items[i].StageNumber;
			}
		}

		InitHidden (leftHideNumber, rightHideNumber);

		contentController.SwipeRight (currStage);
	}

	void SwipeBack(){
		for (int i = 0; i < items.Length; i++) {
			items [i].SwipeBack ();
		}
	}

	void InitHidden(int leftNumber, int rightNumber){
		for (int i = 0; i < items.Length; i++) {
			if(items[i].Rotation == -90){
				items [i].Init (rightNumber + 1 <= totalStages ? rightNumber + 1 : 1);
			}
			if(items[i].Rotation == 90){
				items [i].Init (leftNumber - 1 == 0 ? totalStages : leftNumber - 1);
			}
		}
	}
}
