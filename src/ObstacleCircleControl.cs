/*
 * Lays out rotating obstacle rings. Each active item takes the next run of sprites from one shared
 * pool, one sprite per unit of the obstacle's size. Only the first size items are active, and
 * rotation changes and movement reach only those.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleCircleControl : MonoBehaviour
{
    [SerializeField]
    private tk2dSprite[]        itmObjects;
    [SerializeField]
    private ObstacleCircleItem[] itmParents;

    private int                                 size;
    private int                                 chunkIdx;
    private bool                                changeRotOnThrow;

    public void Init(List<CircleObstacle> obstacles, bool changeRotOnThrow)
    {
        this.changeRotOnThrow = changeRotOnThrow;
        size = 0;
        chunkIdx = 0;
        for (int i = 0; i < itmParents.Length; i++)
        {
            if(i < obstacles.Count)
            {
                size++;
                itmParents[i].gameObject.SetActive(true);
                List<tk2dSprite> chunks = new List<tk2dSprite>();
                // Example: sizes 3 and 2 give item 0 sprites 0 to 2 and item 1 sprites 3 and 4.
                // The pool must hold at least the sum of all sizes.
                for (int j = chunkIdx; j < chunkIdx + obstacles[i].size; j++)
                {
                    chunks.Add(itmObjects[j]);
                }
                itmParents[i].Init(obstacles[i],chunks, changeRotOnThrow);
                chunkIdx += obstacles[i].size;
            }
            else
            {
                itmParents[i].gameObject.SetActive(false);
            }
        }

        // Sprites that no item claimed are hidden.
        for (int i = chunkIdx ; i < itmObjects.Length; i++)
        {
            itmObjects[i].gameObject.SetActive(false);
        }
    }

    public void ChangeRotation()
    {
        if(!changeRotOnThrow) return;

        for (int i = 0; i < size; i++)
        {
            itmParents[i].ChangeRotation();
        }
    }

    public void SetMove(bool val)
    {
        for (int i = 0; i < size; i++)
        {
            itmParents[i].SetMove(val);
        }
    }
}
