// A plain stand-in for the Unity engine: time, input, the camera, logging, the animator and the
// attributes and yield instructions that scripts use. Input comes from the host through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float time;

        public static float timeScale { get; set; } = 1;

        /// <summary>
        /// Every frame is 0.02 s of game time, scaled.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode
    {
        Space = 32,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>
        /// An orthographic camera of size 5 on an 800x600 screen: the centre pixel is the camera's
        /// position and 600 pixels span 10 units; z is the depth in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            const float unitsPerPixel = 10f / 600;
            Vector3 camera = transform.position;
            return new Vector3(camera.x + (position.x - 400) * unitsPerPixel, camera.y + (position.y - 300) * unitsPerPixel, camera.z + position.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
            // There is no renderer, so nothing is drawn.
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // There is no browser: the address is printed.
            Console.WriteLine("OpenURL " + url);
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = 1;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out float value) ? value : 0;
        }

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
