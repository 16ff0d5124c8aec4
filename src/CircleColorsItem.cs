/*
 * Abstract base for a colour ring. Init stores the colour id list, turns the object to its start z
 * rotation and sets every sprite's sorting order, and only then calls InitColors, which reads the
 * stored list.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CircleColorsItem : MonoBehaviour 
{
    [SerializeField]
    protected tk2dSprite[] sprites;

    protected List<int> colors;

    protected abstract void InitColors();
    public abstract int GetCurrentColor(float diff);
    public abstract int GetColorByAngle(float angle);

    public void Init(List<int> colors, float startRotDiff, int sortingLayer)
    {
        this.colors = colors;

        transform.localRotation = Quaternion.Euler(0f, 0f, startRotDiff);        
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].SortingOrder = sortingLayer;
        }
        InitColors();
    }

}
