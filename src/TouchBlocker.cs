/*
 * Input handler whose touch-down hook always returns true; other hooks keep the base false.
 */
using UnityEngine;

public class TouchBlocker : InputBase
{
    public override bool OnTouchDown(Vector2 point)
    {
        return true;
    }
}
