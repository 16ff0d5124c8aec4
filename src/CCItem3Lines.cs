/*
 * Maps an angle on a six-band ring to a colour id, using either six colours or three colours that
 * each cover two bands. InitColors tints the sprites from the list stored by the base Init.
 * GetCurrentColor reads this object's world z rotation plus an offset, and GetColorByAngle applies
 * the same band table to a given angle.
 */
using UnityEngine;

public class CCItem3Lines : CircleColorsItem 
{
    protected override void InitColors()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            // Integer division spreads the list over the sprites: with 6 colours the divisor is 1
            // and sprite i gets colors[i]; with 3 it is 2, so sprites 0-1, 2-3 and 4-5 get colours
            // 0, 1 and 2.
            sprites[i].color = DataController.GameColors.GetColorByName(colors[i / (6 / colors.Count)]);               
        }
    }

    public override int GetCurrentColor(float diff) 
    {
        float curr = (transform.eulerAngles.z + diff);
        // eulerAngles.z is already in 0..360, so one subtraction wraps a positive offset; e.g. 300
        // + 100 = 400 becomes 40, giving colors[0].
        if (curr > 360f)
            curr -= 360f;
        
        // The bands mirror around 180 degrees, with even indices rising from 0 and odd ones
        // falling from 360, so in the three-colour branch colors[k] covers the two bands the
        // six-colour branch gives to 2k and 2k+1.
        if (colors.Count == 6)
        {
            if (curr <= 70f)
            {
                return colors[0];
            }
            else if (curr <= 110f)
            {
                return colors[2];
            }
            else if (curr <= 180f)
            {
                return colors[4];
            }
            else if (curr <= 250f)
            {
                return colors[5];
            }
            else if (curr <= 290f)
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
            if (curr <= 70f || curr > 290f)
            {
                return colors[0];
            }
            else if (curr <= 110f || curr > 250f)
            {
                return colors[1];
            }
            else
            {
                return colors[2];
            }
        }
    }

    public override int GetColorByAngle(float angles) 
    {
        if (colors.Count == 6)
        {
            if (angles <= 70f)
            {
                return colors[0];
            }
            else if (angles <= 110f)
            {
                return colors[2];
            }
            else if (angles <= 180f)
            {
                return colors[4];
            }
            else if (angles <= 250f)
            {
                return colors[5];
            }
            else if (angles <= 290f)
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
            if (angles <= 70f || angles > 290f)
            {
                return colors[0];
            }
            else if (angles <= 110f || angles > 250f)
            {
                return colors[1];
            }
            else
            {
                return colors[2];
            }
        }
    }
}
