/*
 * Rounds halves away from zero, so 2.5 gives 3 and -2.5 gives -3.
 */
using System;

public class MathHelper
{
    public static int MidpointRounding(float value)
    {
        return (int)Math.Round(value, System.MidpointRounding.AwayFromZero);
    }
}
