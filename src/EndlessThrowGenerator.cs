/*
 * Hands out color IDs for throw dots in order. A single running index is shared by the start
 * colors and by later GetNextColor calls. Init must run before any color is asked for, because it
 * resets the index, the palette size and the rainbow slot, and rebuilds the start list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Produces throw colors: the palette grows by one color at throw indices 20, 40, 60 and 80, and
/// one rainbow dot appears at a random index in each block of 15.
/// </summary>
public class EndlessThrowGenerator
{   
    /// <summary>
    /// The last entry is kept once it is passed, so the palette stops growing at seven colors:
    /// three to start plus four steps.
    /// </summary>
    private int[]           colorLimits = new int[] { 20, 40, 60, 80};
    private int             currGenIdx;
    private int             currRainbowIdx;
    private DotsPool        dotsPool;
    private int             colorLimitIdx;
    private int             generatedColors;
    private List<int>       startColors;   

    public EndlessThrowGenerator(DotsPool dots)
    {
        dotsPool = dots;
        startColors = new List<int>();
    }

    public List<int> StartColors { get { return startColors; } }

    public void Init(bool isTutorial)
    {
        currGenIdx = 0;
        // -1 matches no index, so no rainbow appears before index 15.
        currRainbowIdx = -1;
        colorLimitIdx = 0;
        generatedColors = 3;

        startColors.Clear();

        // The list handed out by an earlier Init is emptied rather than kept.
        startColors = GetStartColors(isTutorial);
    }

    private List<int> GetStartColors(bool isTutorial)
    {
        List<int> ret = new List<int>();
        int idx = 0;
        if (isTutorial)
        {
            // Tutorial rounds open with three green dots; generation then resumes from index
            // 3.
            for (int i = 0; i < 3; i++)
            {
                ret.Add(ColorsController.ID_GREEN);
                currGenIdx++;
            }
            idx = 3;
        }

        for (int i = idx; i < dotsPool.Dots.Count; i++)
        {
            ret.Add(GetColor(idx++));
            currGenIdx++;
        }
        return ret;
    }

    private int GetColor(int idx)
    {
        // Indices must arrive one at a time and in order. If an index equal to a limit were
        // skipped, that limit and every later one would never match.
        if (idx == colorLimits[colorLimitIdx])
        {
            generatedColors++;
            colorLimitIdx++;
            if (colorLimitIdx >= colorLimits.Length)
            {
                colorLimitIdx = colorLimits.Length - 1;
            }
        }

        if (idx > 0 && idx % 15 == 0) InitNextRainbow(idx);

        if (idx == currRainbowIdx)
        {
            return ColorsController.RAINBOW;
        }
        else
        {
            return DataController.GameColors.GetRandomColor(generatedColors);
        }      
    }

    private void InitNextRainbow(int startIdx)
    {
        // Integer Range excludes its upper bound, so at index 15 the rainbow lands somewhere from
        // 15 to 25.
        currRainbowIdx = UnityEngine.Random.Range(startIdx, startIdx + 11);
    }

    public int GetNextColor()
    {
        return GetColor(currGenIdx++);
    }
}
