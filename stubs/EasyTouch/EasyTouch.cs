// Stand-in for the EasyTouch plug-in (global classes EasyTouch and Gesture): own code written from the game's
// calls. Raises its static events once a frame, in Host.PreUpdate, from the first of the engine's touches.
using UnityEngine;

public class Gesture
{
    public Vector2 position;
    public Vector2 deltaPosition;
    public EasyTouch.SwipeDirection swipe;
    public GameObject pickedObject;

    public Vector3 GetTouchToWorldPoint(Vector2 screenPosition)
    {
        return EasyTouch.WorldPoint(screenPosition);
    }
}

public static class EasyTouch
{
    public enum SwipeDirection { None, Left, Right, Up, Down }

    public delegate void TouchHandler(Gesture gesture);

    public static event TouchHandler On_TouchStart, On_TouchDown, On_TouchUp, On_Swipe, On_SwipeEnd;

    // Pixels a touch must travel from its start before it counts as a swipe.
    public const float SwipeDistance = 20f;

    static bool touching, swiping;
    static Vector2 start;

    static EasyTouch()
    {
        Host.PreUpdate += Raise;
    }

    static void Raise()
    {
        if (Input.touchCount == 0)
        {
            touching = swiping = false;
            return;
        }
        Touch touch = Input.GetTouch(0);
        bool began = touch.phase == TouchPhase.Began || !touching;
        if (began)
        {
            start = touch.position;
            touching = true;
            swiping = false;
        }
        Vector2 moved = touch.position - start;
        Gesture gesture = new Gesture
        {
            position = touch.position,
            deltaPosition = touch.deltaPosition,
            swipe = Direction(moved),
            pickedObject = Pick(touch.position)
        };
        if (began)
            On_TouchStart?.Invoke(gesture);
        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            touching = false;
            On_TouchUp?.Invoke(gesture);
            if (swiping)
                On_SwipeEnd?.Invoke(gesture);
            swiping = false;
            return;
        }
        On_TouchDown?.Invoke(gesture);
        if (moved.magnitude >= SwipeDistance)
            swiping = true;
        if (swiping && touch.phase == TouchPhase.Moved)
            On_Swipe?.Invoke(gesture);
    }

    // The screen point on the world plane z = 0, seen through the main camera.
    internal static Vector3 WorldPoint(Vector2 screenPosition)
    {
        Camera cam = Camera.main;
        return cam.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, -cam.transform.position.z));
    }

    static SwipeDirection Direction(Vector2 moved)
    {
        if (moved == Vector2.zero)
            return SwipeDirection.None;
        if (Mathf.Abs(moved.x) >= Mathf.Abs(moved.y))
            return moved.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
        return moved.y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
    }

    static GameObject Pick(Vector2 screenPosition)
    {
        if (Camera.main == null)
            return null;
        Collider2D hit = Physics2D.OverlapPoint(WorldPoint(screenPosition));
        return hit != null ? hit.gameObject : null;
    }
}
