// Stand-in for the engine's time, input, screen, application, camera and random number services
// (the engine is a host that is not rebuilt): the values the host sets for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        Mouse0
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public enum ScreenOrientation
    {
        LandscapeLeft
    }

    public static class Time
    {
        static float delta;

        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static readonly float unscaledDeltaTime = 1f / 60;

        // Inside a fixed step the step's own length, as the engine gives it.
        public static float deltaTime
        {
            get { return Host.inFixedStep ? fixedDeltaTime : delta; }
            internal set { delta = value; }
        }
    }

    public static class Input
    {
        static HashSet<KeyCode> now = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; }

        public static Vector3 mousePosition { get { return Host.mousePosition; } }

        internal static void Frame()
        {
            before = now;
            now = new HashSet<KeyCode>(Host.held);
        }

        public static bool GetKey(KeyCode key)
        {
            return now.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return now.Contains(key) && !before.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !now.Contains(key) && before.Contains(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }
    }

    public static class Screen
    {
        public const int width = 1920;
        public const int height = 1080;

        public static ScreenOrientation orientation { get; set; }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
    }

    public class Camera : Behaviour
    {
        // Orthographic, size 7: the view is 14 units high, centred on the camera.
        const float size = 7;

        public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); } }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unit = 2 * size / Screen.height;
            return new Vector3(transform.position.x + (screen.x - Screen.width / 2f) * unit, transform.position.y + (screen.y - Screen.height / 2f) * unit, 0);
        }

        internal bool Sees(Vector3 point)
        {
            Vector3 d = point - transform.position;
            return System.Math.Abs(d.y) <= size && System.Math.Abs(d.x) <= size * Screen.width / Screen.height;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float value { get { return (float)random.NextDouble(); } }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + value * (max - min);
        }
    }
}
