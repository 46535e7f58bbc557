// Stand-in of the Unity engine (not Unity): lets the game's scripts run here.
// Assets: Mesh, Material, Texture, Sprite, TextAsset, AudioClip.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
    }

    public sealed class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            color = source.color;
        }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// This constructor is internal in this stub, so game code cannot call new Texture2D(width,
        /// height), which Unity allows.
        /// </summary>
        internal Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        // pivot is given in fractions of the rect and kept in pixels, as Unity does.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.pixelsPerUnit = pixelsPerUnit;
            return s;
        }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public sealed class AudioClip : Object
    {
        internal float[] data = new float[0];
        public int samples { get; internal set; }
        public int frequency { get; internal set; }
        public int channels { get; internal set; }

        public float length
        {
            get { return frequency == 0 ? 0 : (float)samples / frequency; }
        }

        /// <summary>
        /// The stream argument is ignored here; in Unity it makes a clip that streams its data
        /// instead of holding all of it.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            System.Array.Copy(data, 0, this.data, offsetSamples * channels, System.Math.Min(data.Length, this.data.Length - offsetSamples * channels));
            return true;
        }
    }
}
