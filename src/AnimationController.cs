using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Контролирует все анимации компонентов
/// </summary>
public class AnimationController : MonoBehaviour
{
	/// <summary>
	/// Компоненты анимации
	/// </summary>
	public List<AnimatedItem> animatedItems = new List<AnimatedItem>();

	/// <summary>
	/// Общая длительность анимации
	/// </summary>
	public float defaultDuration;

	private float yieldTimeIn;
	private float yieldTimeOut;

	/// <summary>
	/// Часть анимации с переходным вспышечным спрайтом
	/// </summary>
	public bool transitionFlashAnimation;

	/// <summary>
	/// Время анимации спрайта
	/// </summary>
	public float transitionFlashAnimationTimeIn;
	public float transitionFlashAnimationTimeOut;

	/// <summary>
	/// Задержка анимации с переходным вспышечным спрайтом и остальными
	/// </summary>
	public float afterTransitionFlashAnimationDelayIn;
	public float afterTransitionFlashAnimationDelayOut;

	/// <summary>
	/// Переходный вспышечный спрайт
	/// </summary>
	public tk2dBaseSprite transitionFlashImage;

	/// <summary>
	/// Цвет переходного вспышечного спрайта
	/// </summary>
	public Color transitionFlashAnimationColor = Color.white;

	void Start ()
	{	
		// The longest in and out times are computed once at Start, so items added to the list or
		// timings changed later are not reflected in the waits.
		FindLongestAnimIn();
		FindLongestAnimOut();	
	}

	/// <summary>
	/// Отключить объект переходного вспышечного спрайта
	/// </summary>
	void DisableFlash()
	{
		transitionFlashImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Анимация попадания на экран
	/// </summary>
	public IEnumerator Show()
	{
		// инициализировать анимацию
		foreach (AnimatedItem item in animatedItems)
		{
			item.Init();
		}

		if (transitionFlashAnimation)
		{
			transitionFlashImage.gameObject.SetActive(true);
			// The flash starts fully visible and fades away to reveal the screen, then disables
			// itself.
			transitionFlashImage.DOFade(0, transitionFlashAnimationTimeOut).OnComplete(DisableFlash);

			if (afterTransitionFlashAnimationDelayIn > 0)
			{
				// Items start animating only after the flash has faded this long.
				yield return new WaitForSeconds(afterTransitionFlashAnimationDelayIn);
			}
		}

		// показать анимацию
		foreach (AnimatedItem item in animatedItems)
		{
			item.AnimShow();
		}

		// Waits for the slowest item so callers resuming after Show see all tweens finished.
		yield return new WaitForSeconds(yieldTimeIn);
	}

	/// <summary>
	/// Анимация схода с экрана
	/// </summary>
	public IEnumerator Hide()
	{
		foreach (AnimatedItem item in animatedItems)
		{
			item.AnimHide();
		}

		if (transitionFlashAnimation)
		{
			if (afterTransitionFlashAnimationDelayOut > 0)
			{
				// Items begin hiding immediately; the flash starts covering only after this delay.
				yield return new WaitForSeconds(afterTransitionFlashAnimationDelayOut);
			}

			transitionFlashImage.gameObject.SetActive(true);
			transitionFlashImage.DOFade(1, transitionFlashAnimationTimeIn);

			// если анимация спрайта дольше оставшегося времени
			if (transitionFlashAnimationTimeIn > yieldTimeOut - afterTransitionFlashAnimationDelayOut)
			{
				// то ждем столько времени
				yield return new WaitForSeconds(transitionFlashAnimationTimeIn);
			}
			else // иначе перекрываем экран посреди анимации
			{
				// Waits for whichever ends last of the flash fade-in and the items still hiding
				// after the delay, e.g. yieldTimeOut 0.6, delay 0.2, flash 0.3 waits 0.4.
				yield return new WaitForSeconds(yieldTimeOut - afterTransitionFlashAnimationDelayOut);
			}

			// и выключаем переходный спрайт
			transitionFlashImage.gameObject.SetActive(false);
		}
		else
		{
			yield return new WaitForSeconds(yieldTimeOut);
		}
	}

	/// <summary>
	/// Выбирает наиболее продолжительную анимацию
	/// </summary>
	private void FindLongestAnimIn()
	{
		foreach (AnimatedItem item in animatedItems)
		{
			if (item.TimeDurationIn() > yieldTimeIn)
			{
				yieldTimeIn = item.TimeDurationIn();
			}
		}
	}

	private void FindLongestAnimOut()
	{
		foreach (AnimatedItem item in animatedItems)
		{
			if (item.TimeDurationOut() > yieldTimeOut)
			{
				yieldTimeOut = item.TimeDurationOut();
			}
		}
	}
}
