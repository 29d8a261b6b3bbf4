using UnityEngine;

/// <summary>
/// The main camera's view in world units.
/// </summary>
public static class GetScreen
{
    public static float left { get { return Corner(0).x; } }
    public static float bottom { get { return Corner(0).y; } }
    public static float right { get { return Corner(1).x; } }
    public static float top { get { return Corner(1).y; } }
    public static float width { get { return right - left; } }
    public static float height { get { return top - bottom; } }

    // 0: the bottom left corner, 1: the top right one.
    static Vector3 Corner(float k)
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(k * Screen.width, k * Screen.height, 0));
    }
}
