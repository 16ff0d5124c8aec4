/*
 * Shows achievement banners one at a time. Show appends an item to a queue, and AnimShow starts
 * the coroutine only when no animation is running. The coroutine slides the panel in, reveals the
 * star and texts, then slides the panel out. It then removes the shown item and either starts the
 * next queued item or deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SmartLocalization;

public class AchievementPopup : MonoBehaviour
{
	[SerializeField] Vector3 hidePos;
	[SerializeField] Vector3 showPos;

	[SerializeField] TMPro.TextMeshPro textTitle;
	[SerializeField] TMPro.TextMeshPro textDesc;
	[SerializeField] tk2dSprite imgStar;

	[SerializeField] ParticleSystem particles;

	/// <summary>
	/// Created lazily in Show. The head of the list is the item being displayed.
	/// </summary>
	List<AchievementUIItem> queue;
	/// <summary>
	/// Prevents a second coroutine from starting while one runs. Only Animation sets and clears it.
	/// </summary>
	bool inProgress;

	void Awake()
	{
		transform.localPosition = hidePos;
		gameObject.SetActive (false);
	}

	public void Show(AchievementUIItem ach)
	{
		gameObject.SetActive (true);
		if (queue == null) {
			queue = new List<AchievementUIItem> ();
		}
		queue.Add (ach);
		AnimShow ();
	}

	void AnimShow()
	{
		if (!gameObject.activeSelf) {
			gameObject.SetActive (true);
			transform.localPosition = hidePos;
		}
		if (!inProgress) {
			// The texts come from the queue head just before the coroutine starts, so items added
			// during an animation wait their turn.
			textTitle.text = queue [0].GetTitle ();
			textDesc.text = queue [0].GetDesc ().ToUpper();
			StartCoroutine (Animation ());
		}
	}

	IEnumerator Animation()
	{
		inProgress = true;

		SoundManager.Instance.PlaySound (SoundManager.Instance.soundAchievement);

		imgStar.transform.localScale = Vector3.zero;
		textDesc.color = Util.SetAlphaColor (textDesc, 0);
		textTitle.color = Util.SetAlphaColor (textTitle, 0);
		yield return transform.DOLocalMove (showPos, 0.4f).SetEase (Ease.OutBack).WaitForCompletion ();

		particles.Play();
		imgStar.transform.DOScale (Vector3.one, 0.25f);

		textDesc.DOFade (1, 0.3f).SetDelay (0.5f);
		textTitle.DOFade (1, 0.3f).SetDelay (0.4f);

		// The panel stays shown for 1.5 seconds before its 0.4 second exit, and the item leaves
		// the queue only after the exit finishes.
		yield return transform.DOLocalMove(hidePos, 0.4f).SetDelay(1.5f).SetEase(Ease.InBack).WaitForCompletion();
		queue.RemoveAt (0);
		inProgress = false;
		if (queue.Count > 0) {
			AnimShow ();
		} else {
			gameObject.SetActive (false);
		}
	}
}
