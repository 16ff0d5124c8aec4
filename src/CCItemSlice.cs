/*
 * Splits the ring into equal pie slices, one per colour, instead of mirrored bands; both lookups
 * divide the angle by the whole-degree slice width.
 */
using UnityEngine;

public class CCItemSlice : CircleColorsItem 
{
    protected override void InitColors()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].color = DataController.GameColors.GetColorByName(colors[i / (12 / colors.Count)]);               
        }
    }

    public override int GetCurrentColor(float diff) 
    {
        float crr = (transform.eulerAngles.z + diff);
        // Unlike the band items this wraps at 360 itself, so exactly 360 becomes 0 and maps to the
        // first slice.
        if (crr >= 360f)
            crr -= 360f;

        // Integer division sets the slice width. Example: 5 colours give 72, so 150 degrees is
        // index 2.
        int idx = (int)(crr / (360 / colors.Count));
        return colors[idx];
    }

    public override int GetColorByAngle(float angles) 
    {
        int idx = (int)(angles / (360 / colors.Count));
        return colors[idx];
    }

}
