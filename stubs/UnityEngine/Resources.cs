// Stand-in of the Unity engine (not Unity): lets the game's scripts run here.
// Resources.Load from Resources/ beside the assemblies (text, png, wav, mat, prefab), and the
// cloning behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Turns files under the resource folder into engine objects and caches each one by file path,
    /// with a png requested as a Sprite getting its own cache entry, and deep-copies objects for
    /// Instantiate. A prefab is built in two passes with Engine.buildingAsset set: first the object
    /// tree and its components, then the component fields, so a field can name any object in the
    /// finished tree by path. Cloning first copies a hierarchy, then copies its serialized fields,
    /// pointing references inside the tree at the copies, and finally calls Engine.Wake on the
    /// clone.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // By path without extension; a missing file (or one of another kind) gives null. The same
        // path gives the same object. A Component type gives that component of the prefab.
        public static Object Load(string path, Type type)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string file = Path.GetFileName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string f in Directory.GetFiles(dir, file + ".*").OrderBy(x => x, StringComparer.Ordinal))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (Path.GetFileNameWithoutExtension(f) != file)
                {
                    continue;
                }
                bool sprite = ext == ".png" && type == typeof(Sprite);
                string key = f + (sprite ? "#sprite" : "");
                if (!cache.TryGetValue(key, out Object asset))
                {
                    asset = Read(f, ext, sprite, path);
                    if (asset == null)
                    {
                        continue;
                    }
                    asset.name = file;
                    cache[key] = asset;
                }
                if (asset is GameObject g && typeof(Component).IsAssignableFrom(type))
                {
                    return g.GetComponent(type);
                }
                if (type.IsInstanceOfType(asset))
                {
                    return asset;
                }
            }
            return null;
        }

        private static Object Read(string file, string ext, bool sprite, string path)
        {
            switch (ext)
            {
                case ".json":
                case ".txt":
                    return new TextAsset { text = File.ReadAllText(file) };
                case ".png":
                    if (sprite)
                    {
                        Texture2D t = Load<Texture2D>(path);
                        return Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100);
                    }
                    // Only the width and height are read here, from the big-endian fields of the
                    // PNG header at bytes 16 and 20, and no pixels are decoded, unlike Unity,
                    // whose imported textures hold the image.
                    byte[] png = File.ReadAllBytes(file);
                    return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
                case ".wav":
                    return ReadWav(File.ReadAllBytes(file));
                // Materials and prefabs are read here from JSON, unlike Unity's own
                // text-serialized .mat and .prefab files, which are YAML.
                case ".mat":
                    return ReadMaterial(file);
                case ".prefab":
                    return ReadPrefab(file);
            }
            return null;
        }

        private static int BigEndian(byte[] b, int at)
        {
            return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
        }

        // PCM WAV, 16-bit (or 8-bit): samples as floats, channels interleaved.
        private static AudioClip ReadWav(byte[] b)
        {
            AudioClip clip = new AudioClip { channels = 1, frequency = 44100 };
            int bits = 16;
            for (int i = 12; i + 8 <= b.Length;)
            {
                string id = Encoding.ASCII.GetString(b, i, 4);
                int size = Math.Min(BitConverter.ToInt32(b, i + 4), b.Length - i - 8);
                int at = i + 8;
                if (id == "fmt ")
                {
                    clip.channels = BitConverter.ToInt16(b, at + 2);
                    clip.frequency = BitConverter.ToInt32(b, at + 4);
                    bits = BitConverter.ToInt16(b, at + 14);
                }
                else if (id == "data")
                {
                    int n = size / (bits / 8);
                    clip.data = new float[n];
                    for (int k = 0; k < n; k++)
                    {
                        clip.data[k] = bits == 16 ? BitConverter.ToInt16(b, at + 2 * k) / 32768f : (b[at + k] - 128) / 128f;
                    }
                    clip.samples = n / clip.channels;
                }
                i = at + size + (size & 1);
            }
            return clip;
        }

        // {"mainTexture": "a resource path of a png", "color": [r, g, b, a]}, both optional.
        private static Material ReadMaterial(string file)
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            Material m = new Material();
            if (doc.RootElement.TryGetProperty("mainTexture", out JsonElement t))
            {
                m.mainTexture = Load<Texture2D>(t.GetString());
            }
            if (doc.RootElement.TryGetProperty("color", out JsonElement c))
            {
                m.color = (Color)Value(c, typeof(Color), null);
            }
            return m;
        }

        // A template: never active in the scene, no messages. See Build for the format.
        private static GameObject ReadPrefab(string file)
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            bool saved = Engine.buildingAsset;
            Engine.buildingAsset = true;
            try
            {
                List<KeyValuePair<Component, JsonElement>> sets = new List<KeyValuePair<Component, JsonElement>>();
                GameObject root = Build(doc.RootElement, null, sets);
                foreach (KeyValuePair<Component, JsonElement> s in sets)
                {
                    SetMembers(s.Key, s.Value, root, true);
                }
                return root;
            }
            finally
            {
                Engine.buildingAsset = saved;
            }
        }

        // {"name", "layer" (name or number), "active", "tag", "position" (local), "scale", "rotation"
        //  (z degrees), "components": [{"type": "Name", "field": value, ...}], "children": [...]}
        private static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> sets)
        {
            GameObject g = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject");
            g.transform.SetParent(parent, false);
            foreach (JsonProperty p in e.EnumerateObject())
            {
                JsonElement v = p.Value;
                switch (p.Name)
                {
                    case "layer":
                        g.layer = v.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(v.GetString()) : v.GetInt32();
                        break;
                    case "active":
                        g.SetActive(v.GetBoolean());
                        break;
                    case "tag":
                        g.tag = v.GetString();
                        break;
                    case "position":
                        g.transform.localPosition = (Vector3)Value(v, typeof(Vector3), null);
                        break;
                    case "scale":
                        g.transform.localScale = (Vector3)Value(v, typeof(Vector3), null);
                        break;
                    case "rotation":
                        g.transform.localEulerAngles = new Vector3(0, 0, v.GetSingle());
                        break;
                }
            }
            List<Component> required = new List<Component>();
            foreach (JsonElement ce in List(e, "components"))
            {
                Type t = FindType(ce.GetProperty("type").GetString());
                Component c = t == typeof(Transform) ? g.transform : required.Find(r => r.GetType() == t);
                if (c != null)
                {
                    required.Remove(c);
                }
                else
                {
                    int before = g.components.Count;
                    c = g.AddComponent(t);
                    required.AddRange(g.components.Skip(before).Where(r => r != c));
                }
                sets.Add(new KeyValuePair<Component, JsonElement>(c, ce));
            }
            foreach (JsonElement k in List(e, "children"))
            {
                Build(k, g.transform, sets);
            }
            return g;
        }

        private static IEnumerable<JsonElement> List(JsonElement e, string key)
        {
            return e.TryGetProperty(key, out JsonElement a) ? a.EnumerateArray() : Enumerable.Empty<JsonElement>();
        }

        private static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type t))
            {
                t = typeof(Object).Assembly.GetType("UnityEngine." + name);
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    t = t ?? a.GetType(name);
                }
                types[name] = t ?? throw new InvalidOperationException("Prefab: no component type " + name);
            }
            return t;
        }

        // Each key names a field (any access, on the type or its bases) or a settable property.
        private static void SetMembers(object target, JsonElement e, GameObject root, bool component)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (component && p.Name == "type")
                {
                    continue;
                }
                bool done = false;
                for (Type t = target.GetType(); t != null && !done; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(p.Name, Members);
                    PropertyInfo pi = f == null ? t.GetProperty(p.Name, Members) : null;
                    if (f != null)
                    {
                        f.SetValue(target, Value(p.Value, f.FieldType, root));
                    }
                    else if (pi != null && pi.CanWrite)
                    {
                        pi.SetValue(target, Value(p.Value, pi.PropertyType, root));
                    }
                    done = f != null || (pi != null && pi.CanWrite);
                }
                if (!done)
                {
                    throw new InvalidOperationException("Prefab: " + target.GetType().Name + " has no field or settable property " + p.Name);
                }
            }
        }

        private static object Value(JsonElement v, Type t, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (t == typeof(string) || t == typeof(bool))
            {
                return t == typeof(bool) ? v.GetBoolean() : v.GetString();
            }
            if (t.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt32());
            }
            if (t.IsPrimitive)
            {
                return Convert.ChangeType(v.GetDouble(), t);
            }
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Rect))
            {
                float[] a = v.EnumerateArray().Select(x => x.GetSingle()).Concat(new float[] { 0, 0, 0 }).ToArray();
                if (t == typeof(Color))
                {
                    return new Color(a[0], a[1], a[2], v.GetArrayLength() > 3 ? a[3] : 1);
                }
                return t == typeof(Vector2) ? new Vector2(a[0], a[1]) : t == typeof(Vector3) ? new Vector3(a[0], a[1], a[2]) : (object)new Rect(a[0], a[1], a[2], a[3]);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                string s = v.GetString();
                if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
                {
                    return Load(s, t);
                }
                Transform at = s.Length == 0 ? root.transform : root.transform.Find(s);
                if (at == null)
                {
                    throw new InvalidOperationException("Prefab: no object at path " + s);
                }
                return t == typeof(GameObject) ? at.gameObject : (object)at.gameObject.GetComponent(t);
            }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (JsonElement x in v.EnumerateArray())
                {
                    list.Add(Value(x, item, root));
                }
                if (!t.IsArray)
                {
                    return list;
                }
                Array array = Array.CreateInstance(item, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            object o = Cloner.New(t);
            SetMembers(o, v, root, false);
            return o;
        }
    }

    internal static class Cloner
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        internal static Object Clone(Object original)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is Component c)
            {
                GameObject copy = (GameObject)Clone(c.gameObject);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            if (original is GameObject g)
            {
                return CloneTree(g);
            }
            Object o = original is Material m ? new Material(m) : (Object)typeof(object).GetMethod("MemberwiseClone", Members).Invoke(original, null);
            o.name = original.name + "(Clone)";
            return o;
        }

        // New instances of every component (field initialisers run), then their serialized fields are
        // copied, references inside the hierarchy pointing at the clones; then Awake if active.
        private static GameObject CloneTree(GameObject src)
        {
            bool saved = Engine.buildingAsset;
            Engine.buildingAsset = false;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = Copy(src, null, map);
            Engine.buildingAsset = saved;
            root.name = src.name + "(Clone)";
            root.transform.position = src.transform.position;
            root.transform.eulerAngles = src.transform.eulerAngles;
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map, 0);
                }
            }
            Engine.Wake(root);
            return root;
        }

        private static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name);
            map[src] = g;
            map[src.transform] = g.transform;
            g.layer = src.layer;
            g.tag = src.tag;
            g.active = src.activeSelf;
            g.transform.CopyFrom(src.transform);
            g.transform.SetParent(parent, false);
            foreach (Component c in src.components)
            {
                if (!(c is Transform))
                {
                    map[c] = Component.Make(c.GetType(), g);
                }
            }
            foreach (Transform k in src.transform.kids)
            {
                Copy(k.gameObject, g.transform, map);
            }
            return g;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
                    }
                }
            }
        }

        // Unity's serializable kinds: primitives, strings, enums, engine structs, Object references,
        // arrays and List<T> of those, and [Serializable] classes or structs of the game.
        private static bool Serializable(Type t)
        {
            // A nested container such as List<List<int>> or int[][] counts as serializable here
            // and is copied on Instantiate, whereas Unity does not serialize nested containers or
            // jagged arrays.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Assembly == typeof(Object).Assembly)
                || (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t));
        }

        private static object CopyValue(object v, Type t, Dictionary<object, object> map, int depth)
        {
            if (v == null || t.IsValueType || v is string)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out object m) ? m : o;
            }
            if (depth > 7)
            {
                return null;
            }
            if (v is IList list)
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList copy = t.IsArray ? Array.CreateInstance(item, list.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < list.Count; i++)
                {
                    object x = CopyValue(list[i], item, map, depth + 1);
                    if (t.IsArray)
                    {
                        copy[i] = x;
                    }
                    else
                    {
                        copy.Add(x);
                    }
                }
                return copy;
            }
            object obj = New(t);
            CopyFields(v, obj, map, depth + 1);
            return obj;
        }
    }
}
