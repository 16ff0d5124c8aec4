/*
 * Drives property tweens on one object between configured start and end values. Init snaps every
 * listed property to its start value. AnimShow then tweens each property to its end value after
 * delayIn, and AnimHide tweens it back to its start value after delayOut, with the same duration
 * and ease for both. Init therefore has to run before AnimShow for a show to begin from the start
 * values. Each animation type reads its own component from the same GameObject, so that component
 * must be present for the matching type.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// Компонент анимации
/// </summary>
public class AnimatedItem : MonoBehaviour
{
	/// <summary>
	/// Selects which property the three methods touch; several values can be combined in the list
	/// below.
	/// </summary>
	public enum AnimationType
	{
		ImageFade,
		TextFade,

		Position,
		Scale,
		Size,

		ImageColor,

		Rotation,

		SlicedSprSize
	}

	/// <summary>
	/// Типы анимации
	/// </summary>
	public List<AnimationType> animationType;

	/// <summary>
	/// Длительность анимации
	/// </summary>
	public float duration;

	/// <summary>
	/// Задежка анимации входа
	/// </summary>
	public float delayIn;

	/// <summary>
	/// Задежка анимации выхода
	/// </summary>
	public float delayOut;

	/// <summary>
	/// Ease анимации. скорость вхождения
	/// </summary>
	public Ease easeType = Ease.Linear;

	/// <summary>
	/// Позиции, размеры, углы начала и конца анимации
	/// </summary>
	public Vector2 startPosition;
	public Vector2 endPosition;

	public Vector2 startSize;
	public Vector2 endSize;

	/// <summary>
	/// Stored as Euler angles in degrees and turned into a quaternion only when applied.
	/// </summary>
	public Vector3 startRotation;
	public Vector3 endRotation;

	/// <summary>
	/// Цвета начала и конца анимации
	/// </summary>
	public float startAlphaColor;
	/// <summary>
	/// With startAlphaColor left at 0, the default fade goes from transparent to fully opaque.
	/// </summary>
	public float endAlphaColor = 1.0f;

	/// <summary>
	/// Размеры начала и конца анимации
	/// </summary>
	public Vector2 startScale = Vector2.zero;
	/// <summary>
	/// By default a show grows the object from nothing to its normal scale.
	/// </summary>
	public Vector2 endScale = Vector2.one;

	public Vector2 startSlicedDimensions = Vector2.zero;
	public Vector2 endSlicedDimensions = Vector2.one;

    /// <summary>
    /// Инициализировать анимацию
    /// </summary>
    public void Init()
	{
		// Entries are handled in list order; an empty list does nothing, and a duplicate entry
		// just applies the same value again.
		for (int i = 0; i < animationType.Count; i++)
		{
			switch (animationType[i])
			{
				case AnimationType.Position:
					transform.localPosition = startPosition;
					break;
				case AnimationType.Scale:
					transform.localScale = startScale;
					break;
				case AnimationType.Size:
					GetComponent<RectTransform>().sizeDelta = startSize;
					break;
				case AnimationType.TextFade:
					// The current color is rebuilt through Util.SetAlphaColor with
					// startAlphaColor, so the fade begins from that alpha.
					GetComponent<TextMeshPro>().color = Util.SetAlphaColor(GetComponent<TextMeshPro>(), startAlphaColor);
					break;
				case AnimationType.ImageFade:
					GetComponent<tk2dBaseSprite>().color = Util.SetAlphaColor(GetComponent<tk2dBaseSprite>(), startAlphaColor);
					break;
				case AnimationType.ImageColor:
					break;
				case AnimationType.Rotation:
					transform.localRotation = Quaternion.Euler(startRotation);
					break;
				case AnimationType.SlicedSprSize:
					GetComponent<tk2dSlicedSprite>().dimensions = startSlicedDimensions;
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Анимация попадания на экран
	/// </summary>
	public void AnimShow()
	{
		// An inactive object starts no tweens at all, although Init still sets its start values.
		if (!this.gameObject.activeSelf) return;

		for (int i = 0; i < animationType.Count; i++)
		{
			switch (animationType[i])
			{
				case AnimationType.Size:
					// Example: with duration 0.5 and delayIn 0.2, the tween runs from 0.2 s to 0.7
					// s after the call, which matches TimeDurationIn.
					GetComponent<RectTransform>().DOSizeDelta(endSize, duration).SetDelay(delayIn).SetEase(easeType);
					break;
				case AnimationType.Position:
					transform.DOLocalMove(endPosition, duration).SetDelay(delayIn).SetEase(easeType);
					break;
				case AnimationType.ImageFade:
					GetComponent<tk2dBaseSprite>().DOFade(endAlphaColor, duration).SetDelay(delayIn).SetEase(easeType);
					break;
				case AnimationType.TextFade:
					GetComponent<TextMeshPro>().DOFade(endAlphaColor, duration).SetDelay(delayIn).SetEase(easeType);
					break;
				case AnimationType.Scale:
					transform.DOScale(endScale, duration).SetDelay(delayIn).SetEase(easeType);
					break;
				case AnimationType.ImageColor:
					break;
				case AnimationType.Rotation:
					transform.DOLocalRotateQuaternion(Quaternion.Euler(endRotation), duration).SetDelay(delayIn).SetEase(easeType);
					break;
				case AnimationType.SlicedSprSize:
					// The sliced sprite's dimensions are tweened through a generic getter and
					// setter, which look up the component on every tween update.
					DOTween.To(() => GetComponent<tk2dSlicedSprite>().dimensions, x => GetComponent<tk2dSlicedSprite>().dimensions = x, endSlicedDimensions,
						duration).SetDelay(delayIn).SetEase(easeType);
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Анимация схода с экрана
	/// </summary>
	public void AnimHide()
	{
		// Mirrors AnimShow: the same property types are tweened back toward their start values,
		// using delayOut instead of delayIn.
		if (!this.gameObject.activeSelf) return;

		for (int i = 0; i < animationType.Count; i++)
		{
			switch (animationType[i])
			{
				case AnimationType.Size:
					GetComponent<RectTransform>().DOSizeDelta(startSize, duration).SetDelay(delayOut).SetEase(easeType);
					break;
				case AnimationType.Position:
					transform.DOLocalMove(startPosition, duration).SetDelay(delayOut).SetEase(easeType);
					break;
				case AnimationType.ImageFade:
					GetComponent<tk2dBaseSprite>().DOFade(startAlphaColor, duration).SetDelay(delayOut).SetEase(easeType);
					break;
				case AnimationType.TextFade:
					GetComponent<TextMeshPro>().DOFade(startAlphaColor, duration).SetDelay(delayOut).SetEase(easeType);
					break;
				case AnimationType.Scale:
					transform.DOScale(startScale, duration).SetDelay(delayOut).SetEase(easeType);
					break;
				case AnimationType.ImageColor:
					break;
				case AnimationType.Rotation:
					transform.DOLocalRotateQuaternion(Quaternion.Euler(startRotation), duration).SetDelay(delayOut).SetEase(easeType);
					break;
				case AnimationType.SlicedSprSize:
					DOTween.To(() => GetComponent<tk2dSlicedSprite>().dimensions, x => GetComponent<tk2dSlicedSprite>().dimensions = x, startSlicedDimensions,
						duration).SetDelay(delayOut).SetEase(easeType);
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Gives the time from an AnimShow call until this item's tweens finish, for example 0.5 + 0.2
	/// = 0.7.
	/// </summary>
	public float TimeDurationIn()
	{
		return duration + delayIn;
	}

	/// <summary>
	/// Gives the same total for AnimHide, using delayOut in place of delayIn.
	/// </summary>
	public float TimeDurationOut()
	{
		return duration + delayOut;
	}
}
