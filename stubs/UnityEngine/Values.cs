// Stand-in for UnityEngine's value types, statics and inspector attributes: only what the scripts call.
using System;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    // The mouse as the host sets it: GetMouseButtonUp is true in the frame after the button is let go.
    public static class Input
    {
        static bool held, heldBefore;

        /// <summary>
        /// The button number is ignored, so every index reads one shared state, while Unity tracks
        /// each mouse button on its own.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => heldBefore && !held;

        public static void SetMouseButton(int button, bool down)
        {
            held = down;
        }

        internal static void EndFrame()
        {
            heldBefore = held;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // No browser here: prints the address it would open.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public class AsyncOperation
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height = 8f) { }
    }

    public class SerializeField : Attribute
    {
    }
}
