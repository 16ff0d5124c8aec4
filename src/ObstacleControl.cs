/*
 * Slides up to two horizontal bar obstacles back and forth, reversing each one at an edge limit
 * derived from its width. Level data gives sizes and positions in hundredths of a world unit. Init
 * converts them, and SetMove turns the per-frame motion on or off.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleControl : MonoBehaviour
{
    [SerializeField]
    private tk2dSlicedSprite[]      obstacles;   

    private int                     activeCount;
    /// <summary>
    /// These arrays are fixed at two entries, so the obstacles array must hold no more than two
    /// sprites.
    /// </summary>
    private float[]                 speeds = new float[2];
    private BoxCollider2D[]         colliders = new BoxCollider2D[2];
    private float[]                 endPositions = new float[2];
    private bool                    bMove;

    private void Awake()
    {
        for (int i = 0; i < obstacles.Length; i++)
        {
            colliders[i] = obstacles[i].GetComponent<BoxCollider2D>();
        }
    }

    public void Init(List<Obstacle> obsItems)
    {
        bMove = false;

        activeCount = 0;
        for (int i = 0; i < obstacles.Length; i++)
        {
            if(i < obsItems.Count)
            {
                obstacles[i].gameObject.SetActive(true);
                obstacles[i].dimensions = new Vector2(obsItems[i].size, obstacles[i].dimensions.y);
                obstacles[i].transform.position = new Vector3(obsItems[i].startPos / 100.0f,
                    obstacles[i].transform.position.y, obstacles[i].transform.position.z);
                // The collider is 0.2 units narrower than the sprite.
                colliders[i].size = new Vector2(obstacles[i].dimensions.x / 100.0f - 0.2f, colliders[i].size.y);
                // Keeps the bar's outer edge at 7.2 units from center. Example: size 240 gives a
                // width of 2.4 and a limit of 6.0, so the bar's center moves between -6.0 and 6.0.
                endPositions[i] = 7.2f - (obstacles[i].dimensions.x / 200.0f);
                if (obsItems[i].isRight)
                {
                    // The level speed is scaled by 12.5, and the sign picks the starting
                    // direction.
                    speeds[i] = obsItems[i].speed * 12.5f;
                }
                else
                {
                    speeds[i] = obsItems[i].speed * -12.5f;
                }
                activeCount++;
            }
            else
            {
                obstacles[i].gameObject.SetActive(false);
            }
        }               
    }   

    public void SetMove(bool val)
    {
        bMove = val;
    }

    private void Update()
    {
        if (bMove)
        {
            if (activeCount == 0) return;
          
            // Active obstacles always fill the first activeCount slots, so looping to that count
            // covers them all.
            for (int i = 0; i < activeCount; i++)
            {
                obstacles[i].transform.position = new Vector3(obstacles[i].transform.position.x + speeds[i] * Time.smoothDeltaTime,
                obstacles[i].transform.position.y, obstacles[i].transform.position.z);
                if (obstacles[i].transform.position.x >= endPositions[i])
                {            
                    // Past a limit, the bar is clamped back to it and its direction flipped, so it
                    // never drifts out.
                    speeds[i] *= -1;
                    obstacles[i].transform.position = new Vector3(endPositions[i], obstacles[i].transform.position.y, obstacles[i].transform.position.z);
                }
                else if(obstacles[i].transform.position.x <= -endPositions[i])
                {
                    speeds[i] *= -1;
                    obstacles[i].transform.position = new Vector3(-endPositions[i], obstacles[i].transform.position.y, obstacles[i].transform.position.z);
                }
            }          
        }
    }
}
