using UnityEngine;

/// <summary>
/// Base of the objects that InputManager hands touches to. Each handler returns whether it
/// took the touch.
/// </summary>
public abstract class InputBase : MonoBehaviour
{
    public virtual bool OnTouchDown(Vector2 point) { return false; }
    public virtual bool OnTouchUp(Vector2 point) { return false; }
    public virtual bool OnTouchMove(Vector2 point) { return false; }
    public virtual bool OnTouchExit(Vector2 point) { return false; }

    public bool IsFocused()
    {
        return InputManager.Instance.IsFocused(this);
    }
}
