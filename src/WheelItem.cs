/*
 * Holds one slot of a stage wheel: a stage number and a base rotation in 45-degree steps, shown as
 * text and applied about Z. SetOffset adds a drag offset on top of the base without storing it,
 * SwipeBack returns to the base, and the swipe methods move the base by one step.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class WheelItem : MonoBehaviour {

	[SerializeField]
	private TextMeshPro textStageNumber;

	private int stageNumber;
	private float rotation;

	public int StageNumber
	{
		get {
			return stageNumber;
		}
	}

	public float Rotation
	{
		get{
			return rotation;
		}
	}

	public void Init(int stageNumber, float rotation){
		this.rotation = rotation;
		this.stageNumber = stageNumber;
		
		textStageNumber.text = stageNumber.ToString ();

		this.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, rotation));
	}

	public void Init(int stageNumber){
		this.stageNumber = stageNumber;
		
		textStageNumber.text = stageNumber.ToString ();
	}

	public void SetOffset(float val){
		this.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, rotation + val));
	}

	public void SwipeBack(){
		transform.DOLocalRotateQuaternion(Quaternion.Euler (new Vector3 (0, 0, rotation)), .25f).SetEase(Ease.OutBack);
	}

	public void SwipeLeft(){
		rotation += 45;
		// The base stays within -135 to 135: 135 plus 45 jumps to -135 at once, with no tween,
		// instead of animating the long way round.
		if (rotation == 180) {
			rotation = -135;
			this.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, rotation));
		} 
		else{
			transform.DOLocalRotateQuaternion(Quaternion.Euler (new Vector3 (0, 0, rotation)), .25f).SetEase(Ease.OutBack);
		}
	}

	public void SwipeRight(){
		rotation -= 45;
		if (rotation == -180) {
			rotation = 135;
			this.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, rotation));
		} else{
			transform.DOLocalRotateQuaternion(Quaternion.Euler (new Vector3 (0, 0, rotation)), .25f).SetEase(Ease.OutBack);
		}
	}
}
