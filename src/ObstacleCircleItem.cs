/*
 * Builds one arc obstacle out of sprite chunks parented to this object, then spins it. The arc
 * steps through a list of speeds. It moves to the next speed by timer, or, when changeRotOnThrow
 * is set, only when ChangeRotation is called from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleCircleItem : MonoBehaviour
{
    private bool                    bMove;
    private int                     rotIdx;
    private int                     rotLastIdx;
    private float                   actTime;
    private CircleObstacle          obstacle;
    private bool                    changeRotOnThrow;


    public void Init(CircleObstacle obstacle, List<tk2dSprite> chunks, bool changeRotOnThrow)
    {
        bMove = false;
        rotIdx = 0;
        rotLastIdx = obstacle.speeds.Count - 1;
        actTime = 0.0f;
        this.obstacle = obstacle;
        this.changeRotOnThrow = changeRotOnThrow;
        // Reset first so that the world angles given to chunks below equal their offsets inside
        // this object, before it is turned to its start angle.
        transform.rotation = Quaternion.identity;

        if(obstacle.size == 1)
        {
            chunks[0].gameObject.SetActive(true);
            chunks[0].transform.parent = transform;
            chunks[0].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            chunks[0].SetSprite("block_center_small");      
        }
        else
        {         
            float angle;
            if (obstacle.size % 2 == 0)
            {
                // Chunks sit 18 degrees apart, centered on zero. Size 4 starts at -27, giving -27,
                // -9, 9 and 27. Size 3 starts at -18, giving -18, 0 and 18.
                angle = (obstacle.size / 2) * -18.0f + 9.0f;
            }
            else
            {
                angle = (obstacle.size / 2) * -18.0f;
            }

            for (int i = 0; i < obstacle.size; i++)
            {
                chunks[i].gameObject.SetActive(true);            
                chunks[i].transform.parent = transform;            
                chunks[i].transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle));   
                if(i == 0)
                {
                    chunks[i].SetSprite("block_left");
                }
                else if(i == obstacle.size - 1)
                {
                    chunks[i].SetSprite("block_right");
                }
                else
                {
                    chunks[i].SetSprite("block_center");
                }
                angle += 18.0f;
            }
        }
        // Turning the parent last carries every chunk along with it.
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, obstacle.startAngle));      
    }

    public void SetMove(bool val)
    {
        bMove = val;
    }

    public void ChangeRotation()
    {
        // Wraps to the first speed after the last.
        if ((++rotIdx) > rotLastIdx) rotIdx = 0;
    }

    private void Update()
    {
        if (bMove)
        {
            // Speeds are in degrees per second about the z axis.
            transform.Rotate(Vector3.forward * Time.smoothDeltaTime * obstacle.speeds[rotIdx]);
            if (changeRotOnThrow) return;
            if (rotLastIdx > 0)
            {
                actTime += Time.deltaTime;
                if(actTime >= obstacle.times[rotIdx])
                {
                    // Subtracting keeps the overshoot, so phase timing does not drift. The times
                    // list needs an entry for every speed index.
                    actTime -= obstacle.times[rotIdx];
                    ChangeRotation();
                }
            }          
        }
    }
}
