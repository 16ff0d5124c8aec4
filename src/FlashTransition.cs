using UnityEngine;

/// <summary>
/// Сущность вспышечного спрайта
/// </summary>
public class FlashTransition
{
	/// <summary>
	/// Длительность появления
	/// </summary>
	public float timeIn;

	/// <summary>
	/// Длительность исчезания
	/// </summary>
	public float timeOut;

	/// <summary>
	/// Delays applied before the flash fades in and after it fades out.
	/// </summary>
	public float delayIn;
	public float delayOut;

	public tk2dBaseSprite image;
	public Color color = Color.white;
}
