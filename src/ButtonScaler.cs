/*
 * Pulses a UI element over and over. After startDelay seconds it scales to endScale and back to
 * startScale, then waits delayBetween seconds before the next pulse. OnEnable resets the scale and
 * all timers, so each enable starts the cycle from the first wait.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonScaler : MonoBehaviour
{
    [SerializeField]
    private Vector3 startScale;

    [SerializeField]
    private Vector3 endScale;

    [SerializeField]
    private Ease easeIn;

    [SerializeField]
    private Ease easeOut;

    [SerializeField]
    private float duration;

    [SerializeField]
    private float startDelay;

    [SerializeField]
    private float delayBetween;

    /// <summary>
    /// Seconds counted since the last pulse ended; it grows only while isRunning is false and is
    /// zeroed when a pulse completes.
    /// </summary>
    float currDelay;
    float currDelayStart;
    bool isRunning;

    RectTransform rectImage;

    void Awake()
    {
        rectImage = GetComponent<RectTransform>();
    }

    void OnEnable()
    {
        rectImage.localScale = startScale;

        isRunning = false;
        currDelay = 0f;
        currDelayStart = 0f;
    }

    void Update()
    {
        if (currDelayStart < startDelay)
        {
            currDelayStart += Time.deltaTime;
            return;
        }
        if (!isRunning)
        {
            currDelay += Time.deltaTime;
            if (currDelay >= delayBetween)
            {
                isRunning = true;
                Anim();
            }
        }
    }

    void Anim()
    {
        rectImage.DOScale(endScale, duration).SetEase(easeIn);

        // This tween is delayed by duration so it starts as the scale-up ends, making one pulse
        // last 2 × duration; its completion clears isRunning and the timer so Update can count
        // toward the next pulse.
        rectImage.DOScale(startScale, duration).SetDelay(duration).SetEase(easeOut).OnComplete(() => {
            rectImage.localScale = startScale;
            isRunning = false;
            currDelay = 0f;
        });
    }
}
