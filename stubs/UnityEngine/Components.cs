// Stand-in of the Unity engine (not Unity): lets the game's scripts run here.
// Built-in components. Their inspector values are public fields, so Instantiate copies them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        private bool ownMaterial;

        // As Unity: the first get makes this renderer's own copy of the shared material.
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    sharedMaterial.name += " (Instance)";
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = false;
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// <summary>
        /// This returns the shared mesh itself, so changes to it reach every filter that shares it.
        /// Unity's mesh getter instead gives this filter its own copy on first use, as
        /// Renderer.material does above.
        /// </summary>
        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public bool isOrthoGraphic;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public float depth;
        public int cullingMask = -1;

        // The viewport in screen fractions; pixelRect follows the screen size.
        public Rect rect = new Rect(0, 0, 1, 1);

        public bool orthographic
        {
            get { return isOrthoGraphic; }
            set { isOrthoGraphic = value; }
        }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public float aspect
        {
            get { return pixelRect.width / pixelRect.height; }
        }

        // The first enabled camera, active in the scene, on an object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.objects)
                {
                    Camera c = g.tag == "MainCamera" && g.activeInHierarchy ? g.GetComponent<Camera>() : null;
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        private float UnitsPerPixel
        {
            get { return orthographicSize * 2 / pixelRect.height; }
        }

        // Orthographic: from the screen point relative to the view's centre, looking along +z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 c = pixelRect.center;
            Vector3 o = transform.position + new Vector3((position.x - c.x) * UnitsPerPixel, (position.y - c.y) * UnitsPerPixel, nearClipPlane);
            return new Ray(o, Vector3.forward);
        }
    }

    public sealed class Animator : Behaviour
    {
        private readonly HashSet<string> triggers = new HashSet<string>();

        /// <summary>
        /// A trigger stays set until ResetTrigger, because nothing here consumes it. In Unity a
        /// transition that uses a trigger resets it.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }

        // Stand-in only (not a Unity member): whether a trigger is set, for tests and the view.
        public bool IsSet(string trigger)
        {
            return triggers.Contains(trigger);
        }

        internal string Triggers
        {
            get { return string.Join(",", triggers); }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public sealed class EdgeCollider2D : Behaviour
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
    }

    public sealed class AudioListener : Behaviour
    {
    }

    // Plays over Time.time: isPlaying from the start until the clip's length (or Stop, when looping).
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool playOnAwake = true;
        private bool playing;
        private float start;
        private readonly List<KeyValuePair<AudioClip, float>> shots = new List<KeyValuePair<AudioClip, float>>();

        /// <summary>
        /// Unity throws for any use of a destroyed component. Here only Stop checks for that, so
        /// Play and the other members keep working after Destroy.
        /// </summary>
        public void Play()
        {
            PlayDelayed(0);
        }

        public void PlayDelayed(float delay)
        {
            playing = clip != null;
            start = Time.time + delay;
        }

        public void Stop()
        {
            if (destroyed)
            {
                throw new MissingReferenceException("The AudioSource has been destroyed but is still accessed.");
            }
            playing = false;
        }

        // Sounds over whatever plays; not counted by isPlaying, not stopped by Stop.
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                shots.Add(new KeyValuePair<AudioClip, float>(clip, Time.time + clip.length));
            }
        }

        public bool isPlaying
        {
            get { return playing && clip != null && Time.time >= start && (loop || Time.time < start + clip.length); }
        }

        internal bool waiting
        {
            get { return playing && clip != null && Time.time < start; }
        }

        // The clip's samples from the play position on, times the volume; zeros when silent.
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!isPlaying || clip.samples == 0)
            {
                return;
            }
            int pos = (int)((Time.time - start) * clip.frequency);
            for (int i = 0; i < samples.Length; i++)
            {
                int k = loop ? (pos + i) % clip.samples : pos + i;
                if (k < clip.samples)
                {
                    samples[i] = clip.data[k * clip.channels + channel % clip.channels] * volume;
                }
            }
        }

        internal List<string> Sounding()
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<AudioClip, float> s in shots)
            {
                if (Time.time < s.Value)
                {
                    list.Add(s.Key.name);
                }
            }
            return list;
        }
    }
}
