/*
 * Supplies the circle's rotation speed in one of two modes, chosen by whichever Init ran last. One
 * steps through a list of speeds on a timer or on demand. The other grows the speed with elapsed
 * time up to a cap. CircleControl reads GetCurrentSpeed and feeds AddTimeDelta each frame while
 * moving.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircleRotationHelper 
{
    List<float> speeds;
    List<float> times;
    bool changeOnThrow;

    float minRotation;
    float maxRotation;
    float stepRotation;

    bool timeRotations;

    int currSpeedIdx;
    float currTime;

    public bool ChangeOnThrow
    {
        get 
        {
            return changeOnThrow;
        }        
    }

    public void Init(List<float> speeds, List<float> times, bool changeOnThrow)
    {
        this.speeds = speeds;
        this.times = times;
        this.changeOnThrow = changeOnThrow;
        timeRotations = false;

        currSpeedIdx = 0;
        currTime = 0f;
    }    

    public void Init(float minRotation, float maxRotation, float stepRotation)
    {
        this.minRotation = minRotation;
        this.maxRotation = maxRotation;
        this.stepRotation = stepRotation;

        // Ramp mode forces changeOnThrow off, so CircleControl.AddDot does not call
        // ForceChangeRotation in this mode.
        changeOnThrow = false;
        timeRotations = true;
        
        currSpeedIdx = 0;
        currTime = 0f;
    }

    /// <summary>
    /// Timed switching needs more than one speed and is off when speeds change on throws.
    /// </summary>
    bool IsCounting()
    {
        return (speeds.Count > 1) && (!changeOnThrow);
    }

    public void ForceChangeRotation()
    {        
        currSpeedIdx++;
        if (currSpeedIdx >= speeds.Count)
        {
            currSpeedIdx = 0;
        }        
    }

    public float GetCurrentSpeed()
    {
        if (timeRotations)
        {
            // Example: min 30, step 10 and max 90 give 50 after 2 s, and 90 from 6 s on.
            float ret = minRotation + currTime * stepRotation;
            if (ret > maxRotation)
            {
                ret = maxRotation;
            }
            return ret;
        }
        else
        {        
            return speeds[currSpeedIdx];
        }
    }

    public void AddTimeDelta(float time)
    {
        if (timeRotations)
        {
            currTime += time;
        }
        else
        {
            if (IsCounting())
            {            
                currTime += time;
                // times is indexed like speeds and the overshoot is carried: times [2, 3] with
                // currTime 1.9 plus 0.3 leaves 0.2 and moves to speed 1.
                if (currTime >= times[currSpeedIdx])
                {
                    currTime -= times[currSpeedIdx];
                    currSpeedIdx++;
                    if (currSpeedIdx >= speeds.Count)
                    {
                        currSpeedIdx = 0;
                    }
                }
            }
        }
    }

}
