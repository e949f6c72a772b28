// Stand-in for the Unity engine: physics, render settings, input, the cursor and the application.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only the distance is kept here, where Unity's RaycastHit also gives the point, normal and
    /// collider of the hit.
    /// </summary>
    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        public static bool Linecast(Vector3 start, Vector3 end) => Linecast(start, end, out RaycastHit hit);

        /// <summary>
        /// The segment hits where it first passes below the surface of an active terrain.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Terrain terrain in PlayerLoop.Active<Terrain>())
            {
                float height = terrain.SampleHeight(start);
                if (start.y < height || end.y < height)
                {
                    float t = start.y < height ? 0 : (start.y - height) / (start.y - end.y);
                    Vector3 point = Vector3.Lerp(start, end, t);
                    float distance = Vector3.Distance(start, point);
                    if (distance < hitInfo.distance)
                        hitInfo = new RaycastHit { distance = distance };
                }
            }
            return hitInfo.distance != float.MaxValue;
        }
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f);
        public static float fogStartDistance;
        public static float fogEndDistance = 300;
        public static float fogDensity = 0.01f;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public enum KeyCode { Return = 13, BackQuote = 96 }

    /// <summary>
    /// The host sets the input: buttons and keys are down for one frame, axes are held until changed.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<string> buttonsDown = new HashSet<string>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis that was never set reads 0 here, while Unity throws for an axis name that is not
        /// set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static void PressButton(string buttonName) => buttonsDown.Add(buttonName);
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            buttonsDown.Clear();
            keysDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            axes.Clear();
        }
    }

    public static class Application
    {
        public static bool IsQuitting { get; internal set; }

        /// <summary>
        /// Quit only sets the flag here and nothing closes, while Unity ends a built player.
        /// </summary>
        public static void Quit() => IsQuitting = true;
    }
}
