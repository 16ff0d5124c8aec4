/*
 * Hands out pooled dots in list order and takes them back. GetDots returns the next count dots
 * from currIndex onward without wrapping. Reset rewinds to the start and moves every dot back
 * under the pool at the origin. ResetDot moves one dot back but leaves currIndex, so that dot is
 * not handed out again until Reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class DotsPool : MonoBehaviour
{

    [SerializeField]
    private List<GameDot> dots;

    private int currIndex;

    public List<GameDot> Dots
    {
        get
        {
            return dots;
        }
    }

    public List<GameDot> GetDots(int count)
    {
        List<GameDot> ret = new List<GameDot>();
        for (int i = currIndex; i < currIndex + count; i++)
        {
            ret.Add(dots[i]);
        }

        currIndex += count;

        return ret;
    }

    public void Reset()
    {
        currIndex = 0;
        foreach (var item in dots)
        {
            item.transform.SetParent(transform);
            item.transform.localPosition = Vector3.zero;
        }
    }

    public void ResetDot(GameDot dot)
    {
        if (dots.Contains(dot))
        {
            dot.transform.SetParent(transform);
            dot.transform.localPosition = Vector3.zero;
        }
    }
}
