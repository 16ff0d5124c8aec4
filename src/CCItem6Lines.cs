/*
 * Colour lookup for a twelve-band ring holding twelve colours, or six colours each covering a pair
 * of bands mirrored around 180 degrees. InitColors tints the sprites from the stored list.
 * GetCurrentColor adds an offset to this object's world z rotation and wraps once above 360.
 * GetColorByAngle applies the identical table to an angle supplied by the caller.
 */
using UnityEngine;

public class CCItem6Lines : CircleColorsItem 
{
    protected override void InitColors()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            // With 6 colours the divisor 12 / 6 = 2 pairs up the sprites, and with 12 each sprite
            // has its own colour. Example: sprite 9 gets colors[4] with six colours.
            sprites[i].color = DataController.GameColors.GetColorByName(colors[i / (12 / colors.Count)]);               
        }
    }

    public override int GetCurrentColor(float diff) 
    {
        float curr = (transform.eulerAngles.z + diff);
        // Sums from just above 360 up to 720 are brought back by one subtraction; e.g. a z of 350
        // with an offset of 20 becomes 10 and lands in the first band.
        if (curr > 360f)
            curr -= 360f;

        // Edges 48, 70, 90, 110 and 132 mirror to 312, 290, 270, 250 and 228, with even indices
        // below 180 and odd ones above. Example: 100 degrees gives colors[6] here.
        if (colors.Count == 12)
        {
            if (curr <= 48f)
            {
                return colors[0];
            }
            else if (curr <= 70f)
            {
                return colors[2];
            }
            else if (curr <= 90f)
            {
                return colors[4];
            }
            else if (curr <= 110f)
            {
                return colors[6];
            }
            else if (curr <= 132f)
            {
                return colors[8];
            }
            else if (curr <= 180f)
            {
                return colors[10];
            }
            else if (curr <= 228f)
            {
                return colors[11];
            }                       
            else if (curr <= 250f)
            {
                return colors[9];
            }
            else if (curr <= 270f)
            {
                return colors[7];
            }
            else if (curr <= 290f)
            {
                return colors[5];
            }
            else if (curr <= 312f)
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
            // This branch merges each mirrored pair: 100 degrees passes the 110 test and returns
            // colors[3], the colour covering bands 6 and 7 of the twelve-colour layout.
            if (curr <= 48f || curr > 312f)
            {
                return colors[0];
            }
            else if (curr <= 70f || curr > 290f)
            {
                return colors[1];
            }
            else if (curr <= 90f || curr > 270f)
            {
                return colors[2];
            }
            else if (curr <= 110f || curr > 250f)
            {
                return colors[3];
            }
            else if (curr <= 132f || curr > 228f)
            {
                return colors[4];
            }
            else
            {
                return colors[5];
            }
        }
    }

    /// <summary>
    /// Same table on the argument alone; no rotation is added and no wrapping is done.
    /// </summary>
    public override int GetColorByAngle(float angles) 
    {
        if (colors.Count == 12)
        {
            if (angles <= 48f)
            {
                return colors[0];
            }
            else if (angles <= 70f)
            {
                return colors[2];
            }
            else if (angles <= 90f)
            {
                return colors[4];
            }
            else if (angles <= 110f)
            {
                return colors[6];
            }
            else if (angles <= 132f)
            {
                return colors[8];
            }
            else if (angles <= 180f)
            {
                return colors[10];
            }
            else if (angles <= 228f)
            {
                return colors[11];
            }                       
            else if (angles <= 250f)
            {
                return colors[9];
            }
            else if (angles <= 270f)
            {
                return colors[7];
            }
            else if (angles <= 290f)
            {
                return colors[5];
            }
            else if (angles <= 312f)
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
            if (angles <= 48f || angles > 312f)
            {
                return colors[0];
            }
            else if (angles <= 70f || angles > 290f)
            {
                return colors[1];
            }
            else if (angles <= 90f || angles > 270f)
            {
                return colors[2];
            }
            else if (angles <= 110f || angles > 250f)
            {
                return colors[3];
            }
            else if (angles <= 132f || angles > 228f)
            {
                return colors[4];
            }
            else
            {
                return colors[5];
            }
        }
    }

}
