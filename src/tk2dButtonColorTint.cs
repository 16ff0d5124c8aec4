/*
 * Tints every listed sprite toward the pressed or normal colour over 0.1 s. Any tween still
 * running on a sprite is killed first, so a quick press and release does not leave two colour
 * tweens fighting.
 */
using UnityEngine;
using DG.Tweening;

public class tk2dButtonColorTint : ButtonAnim
{
    [SerializeField]
    private Color normalColor = Color.white;
    [SerializeField]
    private Color pressedColor = new Color(0.79f, 0.79f, 0.79f, 1f);

    protected override void SetClickedState()
    {
        for(int i = 0; i < sprites.Length; i++)
        {
            DOTween.Kill(sprites[i]);
            sprites[i].DOColor(pressedColor, .1f);
        }
    }

    protected override void SetNormalState()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            DOTween.Kill(sprites[i]);
            sprites[i].DOColor(normalColor, .1f);
        }
    }
}
