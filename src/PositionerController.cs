/*
 * Scales the positioner marker. Init with level data makes it pulse between a minimum and a
 * maximum scale while moving. The parameterless Init instead sets a fixed scale from one of three
 * distance levels. GetFinalPosition turns the current scale into a height below the marker.
 */
using UnityEngine;

public class PositionerController : MonoBehaviour
{
    public const float              Distance1 = 2.52f;
    public const float              Distance2 = 3.37f;
    public const float              Distance3 = 4.22f;
    public const float              MaxDistance = 4.22f;

    [SerializeField]
    private GameObject[]            sprites;

    private bool                    isEnabled;
    private bool                    bMove;
    private float                   speed;
    private float                   minScale;
    private float                   maxScale;
    /// <summary>
    /// Not reset by Init, so the pulse resumes in the direction it last had.
    /// </summary>
    private bool                    scaledown = true;
    private int                     level;

    public void Init(Positioner pos)
    {
        if (pos == null)
        {
            isEnabled = false;
        }
        else
        {
            isEnabled = pos.enabled;
            if (isEnabled)
            {
                speed = pos.speed;
                minScale = pos.minScale;
                maxScale = pos.maxScale;
                // When the positioner is disabled, the scale is left as it was.
                transform.localScale = Vector3.one * maxScale;
            }
        }

        bMove = false;
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].SetActive(isEnabled);
        }
    }      

    public void SetMove(bool val)
    {
        bMove = val;
    }

    void Update()
    {
        if (!isEnabled) return;

        if (!bMove) return;

        if (scaledown)
        {
            transform.localScale = transform.localScale - Vector3.one * speed * Time.smoothDeltaTime;
            // Overshoot is clamped to the bound before the direction flips.
            if (transform.localScale.x < minScale)
            {
                transform.localScale = Vector3.one * minScale;
                scaledown = false;
            }
        }
        else
        {
            transform.localScale = transform.localScale + Vector3.one * speed * Time.smoothDeltaTime;
            if(transform.localScale.x > maxScale)
            {
                transform.localScale = Vector3.one * maxScale;
                scaledown = true;
            }
        }      
    }

    public float GetFinalPosition()
    {      
        // With no active pulse, a fixed height is returned.
        if (!isEnabled) return -2.41f;       

        // Example: at height 0 with scale 0.6, the result is 0 - 0.6 * 4.22 = -2.532.
        return transform.position.y - transform.localScale.y * MaxDistance;
    }

    public int Level
    {
        get { return level; }
        private set 
        {
            level = value;
            // Scale is the ratio of the level's distance to MaxDistance. Level 1 gives 2.52 /
            // 4.22, about 0.597, and level 3 gives 1.
            transform.localScale = Vector3.one * GetDistance(level) / MaxDistance;
        }
    }
   
    public void Init()
    {
        bMove = false;
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].SetActive(true);
        }

        Level = 1;
    }      

    public void LevelUp()
    {    
        // Caps at level 3.
        if (Level < 3)
        {
            Level++;
        }
    }

    public float GetCurrentDistance()
    {     
        return GetDistance(Level);
    }

    public float GetDistance(int level)
    {
        switch (level)
        {
            case 1:
                return Distance1;
            case 2:
                return Distance2;
            case 3:
                return MaxDistance;
        }
        // Any level outside 1 to 3 falls back to the maximum distance.
        return MaxDistance;
    }    
}
