// Stand-in for Unity's engine services (UnityEngine): the orthographic camera, 2D physics over
// circle colliders, input fed by the host, time, application, JSON, player prefs (kept in memory
// for the run) and the log.
// Written for this project from what its scripts call; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;
        public Color backgroundColor;

        /// <summary>
        /// Picks the first enabled camera in an active hierarchy, unlike Unity, which returns the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => EngineLoop.Components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy);

        private Vector2 HalfSize => new Vector2(orthographicSize * pixelWidth / pixelHeight, orthographicSize);

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            var p = transform.position;
            return new Vector3(p.x + (screen.x / pixelWidth * 2 - 1) * HalfSize.x,
                p.y + (screen.y / pixelHeight * 2 - 1) * HalfSize.y, p.z + screen.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            var p = transform.position;
            return new Vector3((world.x - p.x) / (2 * HalfSize.x) + 0.5f, (world.y - p.y) / (2 * HalfSize.y) + 0.5f, world.z - p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var viewport = WorldToViewportPoint(world);
            return new Vector3(viewport.x * pixelWidth, viewport.y * pixelHeight, viewport.z);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public Vector2 offset;

        internal Vector2 Center => transform.TransformPoint(offset);

        internal float WorldRadius
        {
            get
            {
                float scale = 1;
                for (var t = transform; t != null; t = t.parent) scale *= Math.Max(Math.Abs(t.localScale.x), Math.Abs(t.localScale.y));
                return radius * scale;
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        private static IEnumerable<CircleCollider2D> Colliders =>
            EngineLoop.Components.OfType<CircleCollider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy);

        public static Collider2D OverlapPoint(Vector2 point) =>
            Colliders.FirstOrDefault(c => (point - c.Center).magnitude <= c.WorldRadius);

        /// <summary>The colliders that the ray enters within distance, nearest first; a ray that
        /// starts inside a collider hits it at its origin.</summary>
        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance)
        {
            var d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var collider in Colliders)
            {
                var toOrigin = origin - collider.Center;
                float b = Vector2.Dot(toOrigin, d);
                float c = toOrigin.sqrMagnitude - collider.WorldRadius * collider.WorldRadius;
                float discriminant = b * b - c;
                if (discriminant < 0) continue;
                float t = c <= 0 ? 0 : -b - (float)Math.Sqrt(discriminant);
                if (t < 0 || t > distance) continue;
                hits.Add(new RaycastHit2D { collider = collider, point = origin + d * t, distance = t });
            }

            var sorted = hits.OrderBy(h => h.distance).Take(results.Length).ToArray();
            sorted.CopyTo(results, 0);
            return sorted.Length;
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
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Input as the host feeds it before each frame.</summary>
    public static class Input
    {
        public static bool touchSupported;
        public static readonly List<Touch> Touches = new List<Touch>();
        public static Vector3 mousePosition;
        public static bool MouseHeld, MouseDown, MouseUp;

        public static int touchCount => Touches.Count;
        public static Touch GetTouch(int index) => Touches[index];
        /// <summary>
        /// Buttons other than 0 always read false in this stub, unlike Unity, which also reports
        /// the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && MouseDown;
        public static bool GetMouseButton(int button) => button == 0 && MouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && MouseUp;

        internal static void Reset()
        {
            touchSupported = MouseHeld = MouseDown = MouseUp = false;
            Touches.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static string persistentDataPath = ".";
        public static bool isPlaying = true;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json writes public fields and public properties here, unlike Unity's
        /// JsonUtility, which writes public and [SerializeField] fields but no properties.
        /// </summary>
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> Ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Ints[key] = value;
        public static void DeleteAll() => Ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
        /// <summary>
        /// Prints only the exception's type and message, unlike Unity, which also logs its stack
        /// trace.
        /// </summary>
        public static void LogException(Exception exception) => Console.WriteLine("exception: " + exception.GetType().Name + ": " + exception.Message);
    }
}
