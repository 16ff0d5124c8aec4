using UnityEngine;
using System.Collections.Generic;

public class CircleColorsControl : MonoBehaviour 
{
    [SerializeField]
    private CircleColorsItem[] itemCircle;
    [SerializeField]
    private CircleColorsItem[] itemLines3x;
    [SerializeField]
    private CircleColorsItem[] itemLines4x;
    [SerializeField]
    private CircleColorsItem[] itemLines5x;
    [SerializeField]
    private CircleColorsItem[] itemLines6x;

    private CircleColorsItem activeItem;
    private CircleColorsItem activeItemTop;

    [SerializeField]
    private CircleDecorsController decorsController;

    public void Init(Circle.Pattern pattern, List<int> colors, float startRotDiff, 
                     Circle.Pattern pattern2, List<int> colors2, float startRotDiff2, 
                     List<CircleImgDecor> decors)
    {
        activeItemTop = null;

        DisableItems();

        if ((colors2 != null) && (colors2.Count > 0))
        {
            activeItemTop = GetItemByPattern(pattern2);
            activeItemTop.gameObject.SetActive(true);
            activeItemTop.Init(colors2, startRotDiff2, 2);
        }

        InitDecors(decors);

        activeItem = GetItemByPattern(pattern);
        activeItem.gameObject.SetActive(true);
        activeItem.Init(colors, startRotDiff, 1);                       
    }

    private void InitDecors(List<CircleImgDecor> decors)
    {
        if (decors == null)
        {
            decorsController.gameObject.SetActive(false);
            return;
        }
        if (decors.Count == 0)
        {
            decorsController.gameObject.SetActive(false);
            return;
        }
        
        decorsController.gameObject.SetActive(true);
        decorsController.Init(decors);
    }

    CircleColorsItem GetItemByPattern(Circle.Pattern pattern)
    {
        if (pattern == Circle.Pattern.Lines3x6x)
        {
            if (itemLines3x[0].gameObject.activeSelf)
                return itemLines3x[1];
            else                
                return itemLines3x[0];
        }
        else if (pattern == Circle.Pattern.Lines4x8x)
        {
            if (itemLines4x[0].gameObject.activeSelf)
                return itemLines4x[1];
            else                
                return itemLines4x[0];
        }
        else if (pattern == Circle.Pattern.Standard)
        {
            if (itemCircle[0].gameObject.activeSelf)
                return itemCircle[1];
            else                
                return itemCircle[0];
        }
        else if (pattern == Circle.Pattern.Lines5x10x)
        {
            if (itemLines5x[0].gameObject.activeSelf)
                return itemLines5x[1];
            else                
                return itemLines5x[0];
        }
        else if (pattern == Circle.Pattern.Lines6x12x)
        {
            if (itemLines6x[0].gameObject.activeSelf)
                return itemLines6x[1];
            else                
                return itemLines6x[0];
        }
        else
        {
            #if UNITY_EDITOR
            Debug.LogError("Not supported circle colors pattern = " + pattern);
            #endif
            return null;
        }
    }

    private void DisableItems()
    {
        itemCircle[0].gameObject.SetActive(false);
        itemCircle[1].gameObject.SetActive(false);
        itemLines3x[0].gameObject.SetActive(false);
        itemLines3x[1].gameObject.SetActive(false);
        itemLines4x[0].gameObject.SetActive(false);
        itemLines4x[1].gameObject.SetActive(false);
        itemLines5x[0].gameObject.SetActive(false);
        itemLines5x[1].gameObject.SetActive(false);
        itemLines6x[0].gameObject.SetActive(false);
        itemLines6x[1].gameObject.SetActive(false);
    }

    public int GetCurrentColor(float diff = 0f) 
    {
        if (activeItemTop != null)
        {
            if (activeItemTop.GetCurrentColor(diff) != ColorsController.NONE)
            {
                return activeItemTop.GetCurrentColor(diff);
            }
            else
            {
                return activeItem.GetCurrentColor(diff);
            }
        }
        else
        {
            return activeItem.GetCurrentColor(diff);
        }
    }

    public int GetColorByAngle(float angle) 
    {
        if (activeItemTop != null)
        {
            if (activeItemTop.GetColorByAngle(angle) != ColorsController.NONE)
            {
                return activeItemTop.GetColorByAngle(angle);
            }
            else
            {
                return activeItem.GetColorByAngle(angle);
            }
        }
        else
        {
            return activeItem.GetColorByAngle(angle);
        }
    }
}
