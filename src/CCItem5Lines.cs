/*
 * Colour lookup for a ten-band ring holding ten colours, or five colours each spread over a pair
 * of bands mirrored around 180 degrees. InitColors tints the sprites from the list.
 * GetCurrentColor adds an offset to the object's world z rotation and wraps once above 360, while
 * GetColorByAngle uses the same bands on a raw angle.
 */
using UnityEngine;

public class CCItem5Lines : CircleColorsItem 
{
    protected override void InitColors()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            // 10 / colors.Count is the number of sprites per colour: 1 for ten colours, 2 for
            // five, so sprite 7 gets colors[3] in the five-colour case.
            sprites[i].color = DataController.GameColors.GetColorByName(colors[i / (10 / colors.Count)]);               
        }
    }

    public override int GetCurrentColor(float diff) 
    {
        float curr = (transform.eulerAngles.z + diff);
        // A negative offset is not wrapped; any sum below 0 passes the first test and returns
        // colors[0].
        if (curr > 360f)
            curr -= 360f;

        // Edges 53, 78, 102 and 127 mirror to 307, 282, 258 and 233. Example: 240 degrees is
        // colors[7] here, while in the five-colour branch 240 > 233 gives colors[3], the colour
        // covering pair 6/7.
        if (colors.Count == 10)
        {
            if (curr <= 53f)
            {
                return colors[0];
            }
            else if (curr <= 78f)
            {
                return colors[2];
            }
            else if (curr <= 102f)
            {
                return colors[4];
            }
            else if (curr <= 127f)
            {
                return colors[6];
            }
            else if (curr <= 180f)
            {
                return colors[8];
            }
            else if (curr <= 233f)
            {
                return colors[9];
            }                       
            else if (curr <= 258f)
            {
                return colors[7];
            }
            else if (curr <= 282f)
            {
                return colors[5];
            }
            else if (curr <= 307f)
            {
                return colors[3];
            }
            else
            {
                return colors[1];
            }
        }
        else
        {
            // Each test takes a band and its mirror together, so the result index is half the
            // ten-colour index.
            if (curr <= 53f || curr > 307f)
            {
                return colors[0];
            }
            else if (curr <= 78f || curr > 282f)
            {
                return colors[1];
            }
            else if (curr <= 102f || curr > 258f)
            {
                return colors[2];
            }
            else if (curr <= 127f || curr > 233f)
            {
                return colors[3];
            }
            else
            {
                return colors[4];
            }    
        }
    }

    /// <summary>
    /// Same bands as GetCurrentColor, read directly from the argument with no rotation added.
    /// </summary>
    public override int GetColorByAngle(float angles) 
    {
        if (colors.Count == 10)
        {
            if (angles <= 53f)
            {
                return colors[0];
            }
            else if (angles <= 78f)
            {
                return colors[2];
            }
            else if (angles <= 102f)
            {
                return colors[4];
            }
            else if (angles <= 127f)
            {
                return colors[6];
            }
            else if (angles <= 180f)
            {
                return colors[8];
            }
            else if (angles <= 233f)
            {
                return colors[9];
            }                       
            else if (angles <= 258f)
            {
                return colors[7];
            }
            else if (angles <= 282f)
            {
                return colors[5];
            }
            else if (angles <= 307f)
            {
                return colors[3];
            }
            else
            {
                return colors[1];
            }
        }
        else
        {
            if (angles <= 53f || angles > 307f)
            {
                return colors[0];
            }
            else if (angles <= 78f || angles > 282f)
            {
                return colors[1];
            }
            else if (angles <= 102f || angles > 258f)
            {
                return colors[2];
            }
            else if (angles <= 127f || angles > 233f)
            {
                return colors[3];
            }
            else
            {
                return colors[4];
            }    
        }
    }
}
