/*
 * Computes the filled part of one HP bar from Value, a fraction of rect. A left bar shrinks toward
 * its left edge and a right bar toward its right edge.
 */
using UnityEngine;

public class HPBar
{
    public bool Left;
    public float Value;
    public Rect rect;
    public Rect currentRect;
    public void Calculate()
    {
        if (Value > 0)
        {
            if (Left)
            {
                currentRect.width = Value * rect.width;
            }
            else
            {
                // Right bars keep their right edge fixed: x 100, width 200 and Value 0.25 give x
                // 250 and width 50.
                currentRect.x = rect.x + (rect.width - Value * rect.width);
                currentRect.width = Value * rect.width;
            }
        }
        else
        {
            currentRect.width = 0;
        }
    }
}
