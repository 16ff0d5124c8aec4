/*
 * A ranking page with an empty Init; only the inherited mask and hide behaviour applies.
 */
using UnityEngine;

public class HorizontalRankingItem : HorizontalScrollItem
{
    public override void Init(int numberData)
    {
       
    }
}
