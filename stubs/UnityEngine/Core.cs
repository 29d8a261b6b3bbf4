// Stand-in for Unity's Time, Input (Touch, TouchPhase, KeyCode), Screen and Camera (UnityEngine): own code
// written from the game's calls. Host sets time and input once a frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        static float scale = 1;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale
        {
            get => scale;
            // Unity reports a scale outside 0 to 100 as out of range; here a negative scale
            // silently becomes 0 and there is no upper limit.
            set => scale = value < 0 ? 0 : value;
        }

        internal static void Advance(float frame)
        {
            unscaledDeltaTime = frame;
            deltaTime = frame * scale;
            timeD += deltaTime;
        }

        internal static void Reset()
        {
            timeD = 0;
            deltaTime = unscaledDeltaTime = 0;
            scale = 1;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal static void Set(List<Touch> touches, HashSet<KeyCode> down)
        {
            current = touches.ToArray();
            keys = new HashSet<KeyCode>(down);
        }

        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here; Unity reports the actual window or display size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public RenderTexture targetTexture;

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main => Host.objects
            .Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .SelectMany(g => g.components.OfType<Camera>())
            .FirstOrDefault(c => c.enabled && !c.destroyed);

        public float aspect => (float)Screen.width / Screen.height;

        // Orthographic view centred on the camera; z of the result is the camera's z plus the input's z.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Only position sets the view: rotation, the orthographic flag and the target
            // texture's size are ignored, so every camera maps like an unrotated orthographic one
            // on a 1920 by 1080 screen.
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
        }
    }
}
