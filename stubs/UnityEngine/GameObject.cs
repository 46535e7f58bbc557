// Stand-in of the Unity engine (not Unity): lets the game's scripts run here.
// GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isAsset;
        internal bool active = true;
        private Transform tr;
        public int layer;
        /// <summary>
        /// Any string is accepted here. Unity throws when a tag that is not defined in its tag
        /// manager is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        // New objects are active and in the scene; the prefab loader makes templates (assets) instead.
        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.buildingAsset;
            if (!isAsset)
            {
                Engine.objects.Add(this);
            }
            tr = (Transform)Component.Make(typeof(Transform), this);
        }

        public Transform transform
        {
            get { return tr; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        // Unity 4 shortcut.
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        // A template (prefab asset) is never active in the scene.
        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds the [RequireComponent] types first; Awake runs at once on an active object.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in r.types)
                {
                    if (t != null && GetComponent(t) == null)
                    {
                        AddComponent(t);
                    }
                }
            }
            Component c = Component.Make(type, this);
            Engine.Wake(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour m && !isAsset)
            {
                Engine.behaviours.Add(m);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        // Unity 4: only components on active objects (self included) are found.
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        private bool ActiveChain()
        {
            return active && (tr.parent == null || tr.parent.gameObject.ActiveChain());
        }

        private void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !ActiveChain())
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            foreach (Transform k in tr.kids)
            {
                k.gameObject.Collect(list, includeInactive);
            }
        }
    }

    public class Component : Object
    {
        [ThreadStatic] private static GameObject pendingOwner;
        [ThreadStatic] private static Type pendingType;
        internal GameObject go;
        internal bool awoken;

        // Made by AddComponent, it joins that GameObject; made with `new`, it gets a GameObject of its own.
        public Component()
        {
            if (pendingOwner != null && pendingType == GetType())
            {
                GameObject owner = pendingOwner;
                pendingOwner = null;
                owner.Attach(this);
                return;
            }
            // Unity refuses this: new on a MonoBehaviour only logs a warning and leaves the object
            // without a GameObject. Here it gets a GameObject of its own, is listed in the scene
            // and is woken.
            GameObject own = new GameObject(GetType().Name);
            own.Attach(this);
            Engine.Wake(this);
        }

        internal static Component Make(Type type, GameObject owner)
        {
            GameObject savedOwner = pendingOwner;
            Type savedType = pendingType;
            pendingOwner = owner;
            pendingType = type;
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
                owner.Attach(c);
                return c;
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                pendingOwner = savedOwner;
                pendingType = savedType;
            }
        }

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        // Unity 4 shortcuts.
        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so turning it off or on sends no OnDisable or OnEnable message.
        /// Unity sends those when enabled changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs at once up to the first yield, then once a frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines)
            {
                if (co.owner == this)
                {
                    co.done = true;
                }
            }
        }
    }

    public sealed class Transform : Component, IEnumerable
    {
        private Vector3 lp;
        private Vector3 le;
        private Vector3 ls = Vector3.one;
        private Transform par;
        internal readonly List<Transform> kids = new List<Transform>();

        public Vector3 localPosition
        {
            get { return lp; }
            set { lp = value; }
        }

        public Vector3 localScale
        {
            get { return ls; }
            set { ls = value; }
        }

        /// <summary>
        /// The value comes back exactly as stored, including negative angles or angles over 360.
        /// Unity reads it back from its rotation in the range 0 to 360, so a z of -90 reads back as
        /// 270 there.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return le; }
            set { le = value; }
        }

        // World values go through the parent chain: scale, then z rotation, then position.
        public Vector3 position
        {
            get { return par == null ? lp : par.ToWorld(lp); }
            set { lp = par == null ? value : par.ToLocal(value); }
        }

        /// <summary>
        /// Only z is summed through the parents; x and y come back as this transform's local
        /// values. Unity composes full 3D rotations, so tilted parents give other results there.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return new Vector3(le.x, le.y, (WorldZ() % 360f + 360f) % 360f); }
            set { le = new Vector3(value.x, value.y, value.z - (par == null ? 0 : par.WorldZ())); }
        }

        public Vector3 lossyScale
        {
            get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); }
        }

        // As Unity: setting the parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get { return par; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, par))
            {
                return;
            }
            Vector3 wp = position;
            Vector3 ws = lossyScale;
            float wz = WorldZ();
            bool was = gameObject.activeInHierarchy;
            if (par != null)
            {
                par.kids.Remove(this);
            }
            par = p;
            if (p != null)
            {
                p.kids.Add(this);
            }
            if (worldPositionStays)
            {
                position = wp;
                le.z = wz - (p == null ? 0 : p.WorldZ());
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Engine.ActiveChanged(gameObject, was);
        }

        public int childCount
        {
            get { return kids.Count; }
        }

        public Transform GetChild(int index)
        {
            return kids[index];
        }

        public IEnumerator GetEnumerator()
        {
            return kids.ToArray().GetEnumerator();
        }

        // A path of child names, "a/b".
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.kids.Find(k => k.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        private float WorldZ()
        {
            return le.z + (par == null ? 0 : par.WorldZ());
        }

        private Vector3 ToWorld(Vector3 p)
        {
            Vector3 q = lp + Rotate(Vector3.Scale(ls, p), le.z);
            return par == null ? q : par.ToWorld(q);
        }

        private Vector3 ToLocal(Vector3 p)
        {
            Vector3 q = Rotate((par == null ? p : par.ToLocal(p)) - lp, -le.z);
            return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
        }

        private static Vector3 Rotate(Vector3 v, float degrees)
        {
            if (degrees == 0)
            {
                return v;
            }
            float c = Mathf.Cos(degrees * Mathf.Deg2Rad);
            float s = Mathf.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        private static float Div(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        internal void CopyFrom(Transform t)
        {
            lp = t.lp;
            le = t.le;
            ls = t.ls;
        }
    }
}
