/*
 * Base class whose four virtual touch hooks all return false until a subclass overrides them;
 * IsFocused reports the protected focus flag, which subclasses set.
 */
using UnityEngine;

public class InputBase : MonoBehaviour
{
    protected bool focus;

    public bool IsFocused()
    {
        return focus;
    }

    public virtual bool OnTouchDown(Vector2 point)
    {
        return false;    
    }

    public virtual bool OnTouchUp(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchMove(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchExit(Vector2 point)
    {
        return false;
    }

}
