// Stand-in of the Unity engine (not Unity): lets the game's scripts run here.
// Time, Input, Screen, Application, PlayerPrefs, Debug, LayerMask, Physics, GUI, Gizmos, coroutines;
// the missing-reference error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // One frame is 1/60 s; the host steps frames.
    public static class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }

        public static float deltaTime
        {
            get { return 1f / 60; }
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306
    }

    // Held or released by the host (Engine.Hold, Press, Click, ...).
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key)
        {
            return Engine.held.Contains(key) || Engine.now.Contains(key);
        }

        /// <summary>
        /// Only button 0 can report as pressed in this stub, and buttons 1 and 2 always give false,
        /// whereas Unity reports them from the mouse.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && (Engine.mouseHeld || Engine.clickNow);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size starts at 384 by 216 and changes only through SetResolution, whereas Unity
        /// takes it from the real window.
        /// </summary>
        public static int width { get; internal set; } = 384;
        public static int height { get; internal set; } = 216;
        public static bool fullScreen { get; set; }

        // The desktop's resolution.
        public static Resolution currentResolution
        {
            // Always 1920 by 1080 in this stub and read from no display, whereas Unity reports the
            // actual desktop mode.
            get { return new Resolution { width = 1920, height = 1080 }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static bool isPlaying
        {
            get { return true; }
        }

        // The host stops its loop when Engine.quit is set.
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    // Kept in memory only.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void DeleteAll() => values.Clear();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }
    }

    // Unity's built-in layers plus the user layers of ProjectSettings/Layers.txt ("8 GUI" a line).
    public static class LayerMask
    {
        private static string[] names;

        private static string[] Names
        {
            get
            {
                if (names == null)
                {
                    names = new string[32];
                    names[0] = "Default";
                    names[1] = "TransparentFX";
                    names[2] = "Ignore Raycast";
                    names[4] = "Water";
                    names[5] = "UI";
                    string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Layers.txt");
                    foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        string[] parts = line.Trim().Split(' ', 2);
                        if (parts.Length == 2 && int.TryParse(parts[0], out int n) && n >= 0 && n < 32)
                        {
                            names[n] = parts[1].Trim();
                        }
                    }
                }
                return names;
            }
        }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(Names, layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < 32 ? Names[layer] ?? "" : "";
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public static class Physics
    {
        // Rays go along +z (from an orthographic camera): a box is hit when the ray's x, y lie in it.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (GameObject g in Engine.objects)
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0)
                {
                    continue;
                }
                foreach (Component c in g.components)
                {
                    if (!(c is BoxCollider b) || !b.enabled)
                    {
                        continue;
                    }
                    Vector3 scale = g.transform.lossyScale;
                    Vector3 p = g.transform.position + Vector3.Scale(b.center, scale);
                    Vector3 h = Vector3.Scale(b.size, scale) / 2;
                    h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
                    // An origin inside the box gives distance 0 and a hit, whereas Unity does not
                    // report a collider that the ray starts inside; ray.direction is never read,
                    // and only enabled BoxColliders are tested.
                    float d = Math.Max(0, p.z - h.z - ray.origin.z);
                    if (Math.Abs(ray.origin.x - p.x) > h.x || Math.Abs(ray.origin.y - p.y) > h.y || p.z + h.z < ray.origin.z || d > maxDistance || (found && d >= hitInfo.distance))
                    {
                        continue;
                    }
                    hitInfo = new RaycastHit { point = ray.origin + new Vector3(0, 0, d), distance = d, collider = b };
                    found = true;
                }
            }
            return found;
        }
    }

    public sealed class GUILayoutOption
    {
    }

    // Labels go to Engine.labels; Button(text) is true in the frame after Engine.ClickButton(text).
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options)
        {
            Engine.labels.Add(text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Engine.labels.Add("[" + text + "]");
            return Engine.button == text;
        }

        /// <summary>
        /// The expand flag is ignored and the returned option carries nothing, whereas Unity's
        /// option changes the layout.
        /// </summary>
        public static GUILayoutOption ExpandWidth(bool expand)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption ExpandHeight(bool expand)
        {
            return new GUILayoutOption();
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;
    }

    // Draws nothing.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal object wait;
        internal float resumeAt;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Thrown when a destroyed object is still used.
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
