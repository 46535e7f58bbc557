// Stand-in of the Unity engine (not Unity): lets the game's scripts run here.
// Engine is the host's side (not a Unity class): frame step, input, and a text view of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> once = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> now = new HashSet<KeyCode>();
        internal static bool mouseHeld, clickNext, clickNow, buildingAsset;
        internal static string button, nextButton;
        private static readonly List<string> labelList = new List<string>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Set by Application.Quit().
        public static bool quit { get; internal set; }

        // GUILayout.Label texts of the last frame; buttons as "[text]".
        public static List<string> labels
        {
            get { return labelList; }
        }

        // Destroys every object at once (no messages) and sets time, input, screen and prefs back.
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            held.Clear();
            once.Clear();
            now.Clear();
            mouseHeld = clickNext = clickNow = false;
            Input.mousePosition = Vector3.zero;
            Screen.SetResolution(384, 216, false);
            PlayerPrefs.DeleteAll();
            quit = false;
            labelList.Clear();
            button = nextButton = null;
            Resources.cache.Clear();
            GUI.color = Color.white;
            Random.seed = 0;
        }

        public static void Hold(KeyCode key)
        {
            held.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
        }

        // Held during the next step only.
        public static void Press(KeyCode key)
        {
            once.Add(key);
        }

        // Mouse button 0 held at (x, y) during the next step only; the pointer stays there.
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            clickNext = true;
        }

        public static void HoldMouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            mouseHeld = true;
        }

        public static void ReleaseMouse()
        {
            mouseHeld = false;
        }

        // GUILayout.Button(text) returns true during the next step.
        public static void ClickButton(string text)
        {
            nextButton = text;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                StepOne();
            }
        }

        // Start, FixedUpdate, Update, coroutines, OnGUI, then the destroys. Behaviours that become
        // live during the frame get their first messages next frame.
        private static void StepOne()
        {
            Time.frameCount++;
            // Time moves in fixed steps of 1/60 second per frame, however long the frame took, so
            // frame 90 reads 1.5. Unity measures real elapsed time.
            Time.time = Time.frameCount / 60f;
            now.UnionWith(once);
            once.Clear();
            clickNow = clickNext;
            clickNext = false;
            button = nextButton;
            nextButton = null;
            List<MonoBehaviour> live = behaviours.FindAll(Live);
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, just before Update. Unity runs it zero
            // or more times per frame to keep its own fixed timestep.
            Each(live, "FixedUpdate");
            // This step sends no LateUpdate. Unity sends it every frame after all Updates are
            // done.
            Each(live, "Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.frame < Time.frameCount)
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
            labelList.Clear();
            // OnGUI is sent once per frame. Unity sends it at least twice per frame (layout and
            // repaint) and once more per input event, so GUILayout code runs fewer times here.
            Each(live, "OnGUI");
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                Array.ForEach(queue, DestroyNow);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            now.Clear();
            clickNow = false;
            button = null;
        }

        private static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void Each(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour b in live)
            {
                if (Live(b))
                {
                    Send(b, message);
                }
            }
        }

        // Calls a message method (any access, found on the type or its bases) if the type has one.
        internal static void Send(Component c, string message)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = m;
            }
            if (m == null)
            {
                return;
            }
            object result = null;
            try
            {
                result = m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            if (result is IEnumerator routine)
            {
                ((MonoBehaviour)c).StartCoroutine(routine);
            }
        }

        internal static void Wake(Component c)
        {
            if (c.awoken || c.destroyed || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            c.awoken = true;
            if (c is MonoBehaviour)
            {
                // Only Awake is sent when a behaviour wakes. Neither this method nor ActiveChanged
                // sends OnEnable or OnDisable, which Unity sends on activation and deactivation.
                Send(c, "Awake");
            }
            else if (c is AudioSource a && a.playOnAwake && a.clip != null)
            {
                a.Play();
            }
        }

        internal static void Wake(GameObject g)
        {
            if (g.activeInHierarchy)
            {
                Array.ForEach(g.components.ToArray(), Wake);
                foreach (Transform k in g.transform.kids.ToArray())
                {
                    Wake(k.gameObject);
                }
            }
        }

        // After SetActive or a new parent: wake what became active; stop coroutines of what did not stay.
        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool isActive = g.activeInHierarchy;
            if (!was && isActive)
            {
                Wake(g);
            }
            else if (was && !isActive)
            {
                foreach (Coroutine co in coroutines)
                {
                    co.done |= !co.owner.gameObject.activeInHierarchy;
                }
            }
        }

        internal static void Advance(Coroutine co)
        {
            if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy)
            {
                co.done = true;
                return;
            }
            // Only a WaitForSeconds that has not run out, or a coroutine that has not finished,
            // holds a routine back. Any other yielded value, null included, resumes it in the next
            // frame's pass. Unity resumes WaitForEndOfFrame later in the same frame.
            if ((co.wait is WaitForSeconds && Time.time < co.resumeAt) || (co.wait is Coroutine inner && !inner.done))
            {
                return;
            }
            co.frame = Time.frameCount;
            if (!co.routine.MoveNext())
            {
                co.done = true;
                foreach (Coroutine waiting in coroutines.ToArray())
                {
                    if (waiting.wait == co)
                    {
                        Advance(waiting);
                    }
                }
                return;
            }
            co.wait = co.routine.Current;
            if (co.wait is WaitForSeconds w)
            {
                co.resumeAt = Time.time + w.seconds;
            }
            else if (co.wait is IEnumerator nested)
            {
                co.wait = co.owner.StartCoroutine(nested);
            }
        }

        // Sends OnDestroy to each awoken behaviour that goes.
        private static void DestroyNow(Object o)
        {
            if (o.destroyed || o is Transform)
            {
                return;
            }
            if (o is GameObject g)
            {
                foreach (Transform k in g.transform.kids.ToArray())
                {
                    DestroyNow(k.gameObject);
                }
                g.transform.parent?.kids.Remove(g.transform);
                Array.ForEach(g.components.ToArray(), SendOnDestroy);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (o is Component c)
            {
                SendOnDestroy(c);
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        private static void SendOnDestroy(Component c)
        {
            if (c is MonoBehaviour && c.awoken)
            {
                Send(c, "OnDestroy");
            }
        }

        // Every active object (children indented): name, world position, layer, then what one would
        // see or hear of it, and the game's own components in brackets; then the GUI and the screen.
        public static string View()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("frame " + Time.frameCount + " time " + N(Time.time));
            foreach (GameObject g in objects)
            {
                if (g.transform.parent == null && !g.destroyed)
                {
                    Describe(g, 0, sb);
                }
            }
            foreach (string label in labelList)
            {
                if (label.Length > 0)
                {
                    sb.AppendLine("gui " + label.TrimEnd('\n').Replace("\n", "\n    "));
                }
            }
            sb.Append("screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen" : " windowed"));
            return sb.ToString();
        }

        private static void Describe(GameObject g, int depth, StringBuilder sb)
        {
            if (!g.activeSelf || g.destroyed)
            {
                return;
            }
            Vector3 p = g.transform.position;
            string layer = LayerMask.LayerToName(g.layer);
            sb.Append(' ', depth * 2).Append(g.name).Append(" (" + N(p.x) + ", " + N(p.y) + ", " + N(p.z) + ") ");
            sb.Append(layer.Length > 0 ? layer : "layer " + g.layer);
            List<string> own = new List<string>();
            foreach (Component c in g.components)
            {
                string what = What(c);
                if (what != null)
                {
                    sb.Append(" | ").Append(what);
                }
                if (c.GetType().Assembly != typeof(Engine).Assembly)
                {
                    own.Add(c.GetType().Name + (c is Behaviour b && !b.enabled ? " (off)" : ""));
                }
            }
            if (own.Count > 0)
            {
                sb.Append(" [" + string.Join(", ", own) + "]");
            }
            sb.AppendLine();
            foreach (Transform k in g.transform.kids)
            {
                Describe(k.gameObject, depth + 1, sb);
            }
        }

        private static string What(Component c)
        {
            switch (c)
            {
                case SpriteRenderer r:
                    return (r.enabled ? "" : "hidden ") + "sprite " + SpriteName(r.sprite) + " a=" + N(r.color.a);
                case Renderer r:
                    Material m = r.sharedMaterial;
                    return (r.enabled ? "" : "hidden ") + "mesh " + (m == null ? "none" : m.name + " tex " + (m.mainTexture != null ? m.mainTexture.name : "none") + " a=" + N(m.color.a));
                case Camera cam:
                    Rect pr = cam.pixelRect;
                    return (cam.enabled ? "" : "off ") + "camera depth " + N(cam.depth) + " size " + N(cam.orthographicSize) + " rect " + N(pr.x) + "," + N(pr.y) + "," + N(pr.width) + "," + N(pr.height);
                case AudioSource a:
                    string s = "audio " + (a.clip != null ? a.clip.name : "none") + " vol " + N(a.volume) + (a.isPlaying ? " playing" : a.waiting ? " waiting" : " stopped") + (a.loop ? " loop" : "");
                    a.Sounding().ForEach(n => s += " oneshot " + n);
                    return s;
                case BoxCollider b:
                    return "box " + N(b.size.x) + "x" + N(b.size.y);
                case EdgeCollider2D e:
                    return "edge " + string.Join("-", Array.ConvertAll(e.points ?? new Vector2[0], v => "(" + N(v.x) + "," + N(v.y) + ")"));
                case Animator an:
                    return "animator" + (an.Triggers.Length > 0 ? " " + an.Triggers : "");
            }
            return null;
        }

        private static string SpriteName(Sprite s)
        {
            if (s == null)
            {
                return "none";
            }
            if (s.name.Length > 0 || s.texture == null)
            {
                return s.name;
            }
            Rect r = s.rect;
            return s.texture.name + "[" + N(r.x) + "," + N(r.y) + " " + N(r.width) + "x" + N(r.height) + "]";
        }

        private static string N(float f)
        {
            return (f == 0 ? 0 : f).ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
