/*
 * Shows decor images in a fixed set of sprite slots, each with its sprite name, local position and
 * colour. Init hides every slot first, so slots beyond decors.Count stay hidden and decors beyond
 * the slot count are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircleDecorsController : MonoBehaviour 
{
    [SerializeField]
    private tk2dSprite[] sprites;

    public void Init(List<CircleImgDecor> decors)
    {
        DisableSprites();
        for (int i = 0; i < decors.Count && i < sprites.Length; i++)
        {
            sprites[i].gameObject.SetActive(true);
            sprites[i].SetSprite(decors[i].spriteName);
            sprites[i].transform.localPosition = decors[i].position;
            sprites[i].color = decors[i].color;

        }
    }

    private void DisableSprites()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].gameObject.SetActive(false);
        }
    } 
}
