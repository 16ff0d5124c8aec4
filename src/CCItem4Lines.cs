/*
 * Same scheme as the six-band ring but with eight bands, taking either eight colours or four that
 * each fill a mirrored pair of bands. InitColors tints the sprites, GetCurrentColor looks up the
 * band from the object's own z rotation plus an offset, and GetColorByAngle looks it up from a
 * given angle.
 */
using UnityEngine;

public class CCItem4Lines : CircleColorsItem 
{
    protected override void InitColors()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            // With 4 colours the divisor 8 / 4 = 2 gives sprites 2k and 2k+1 the colour colors[k];
            // with 8 colours each sprite gets its own.
            sprites[i].color = DataController.GameColors.GetColorByName(colors[i / (8 / colors.Count)]);               
        }
    }

    public override int GetCurrentColor(float diff) 
    {
        float curr = (transform.eulerAngles.z + diff);
        // Only values above 360 are wrapped, so exactly 360 stays and falls in the last band:
        // colors[1] with eight colours, colors[0] with four.
        if (curr > 360f)
            curr -= 360f;

        // Band edges 57, 90 and 123 are mirrored at 303, 270 and 237. Example: 100 degrees is
        // colors[4] here and colors[2] in the four-colour branch, the colour of pair 4/5.
        if (colors.Count == 8)
        {
            if (curr <= 57f)
            {
                return colors[0];
            }
            else if (curr <= 90f)
            {
                return colors[2];
            }
            else if (curr <= 123f)
            {
                return colors[4];
            }
            else if (curr <= 180f)
            {
                return colors[6];
            }
            else if (curr <= 237f)
            {
                return colors[7];
            }                       
            else if (curr <= 270f)
            {
                return colors[5];
            }
            else if (curr <= 303f)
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
            if (curr <= 57f || curr > 303f)
            {
                return colors[0];
            }
            else if (curr <= 90f || curr > 270f)
            {
                return colors[1];
            }
            else if (curr <= 123f || curr > 237f)
            {
                return colors[2];
            }
            else
            {
                return colors[3];
            }     
        }
    }

    /// <summary>
    /// Same table as GetCurrentColor but on the given angle, with no rotation added and no
    /// wrapping, so angles below 0 land in the first band and those above 360 in the last.
    /// </summary>
    public override int GetColorByAngle(float angles) 
    {
        if (colors.Count == 8)
        {
            if (angles <= 57f)
            {
                return colors[0];
            }
            else if (angles <= 90f)
            {
                return colors[2];
            }
            else if (angles <= 123f)
            {
                return colors[4];
            }
            else if (angles <= 180f)
            {
                return colors[6];
            }
            else if (angles <= 237f)
            {
                return colors[7];
            }                       
            else if (angles <= 270f)
            {
                return colors[5];
            }
            else if (angles <= 303f)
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
            if (angles <= 57f || angles > 303f)
            {
                return colors[0];
            }
            else if (angles <= 90f || angles > 270f)
            {
                return colors[1];
            }
            else if (angles <= 123f || angles > 237f)
            {
                return colors[2];
            }
            else
            {
                return colors[3];
            }     
        }
    }

}
