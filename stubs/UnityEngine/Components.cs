// Stand-in for the game engine's built-in components and assets (UnityEngine): cameras, lights,
// renderers and materials, audio, animation, particles, rigidbodies and colliders, text meshes,
// skyboxes. Nothing is drawn or heard: each keeps the state the scripts set and gives it back.
// Cameras cast real rays from the screen, rigidbodies move, and animations advance their clocks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Blank placeholder assets: the host names them; they hold no data.
    public class Sprite : Object { }
    public class AudioClip : Object { }
    /// <summary>
    /// Here length can be set by the host, unlike Unity, where AnimationClip.length is read-only
    /// and comes from the clip's keyframes.
    /// </summary>
    public class AnimationClip : Object { public float length { get; set; } }

    public class Material : Object
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Color color { get; set; } = Color.white;

        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Shader
    {
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public bool isOrthoGraphic => orthographic;
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;

        // The first camera on an active object tagged MainCamera.
        public static Camera main =>
            Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.camera).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float w = Screen.width, h = Screen.height;
            float nx = 2f * pos.x / w - 1f, ny = 2f * pos.y / h - 1f;
            if (orthographic)
            {
                Vector3 offset = new Vector3(nx * orthographicSize * w / h, ny * orthographicSize, nearClipPlane);
                return new Ray(transform.position + transform.rotation * offset, transform.forward);
            }
            float t = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            Vector3 dir = transform.rotation * new Vector3(nx * t * w / h, ny * t, 1f);
            // The ray here starts at the camera's own position, unlike Unity, where
            // ScreenPointToRay starts the ray on the camera's near clip plane.
            return new Ray(transform.position, dir);
        }
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public LightShadows shadows { get; set; }
    }

    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    public class Renderer : Component
    {
        Material[] shared = { new Material() };
        bool instanced;

        public bool enabled { get; set; } = true;

        // Reading materials gives this renderer its own copies once, as the engine does.
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    shared = shared.Select(m => m == null ? null : new Material { name = m.name, color = m.color }).ToArray();
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])value.Clone(); instanced = true; }
        }

        public Material material
        {
            get => materials.FirstOrDefault();
            set { shared = new[] { value }; instanced = true; }
        }
    }

    public class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[2];
        internal float startWidth, endWidth;

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    // A source plays until something else is played on it; there is no sound and no clip length.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool ignoreListenerVolume { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AnimationState
    {
        internal string name;
        internal bool playing;
        public float length { get; internal set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }

        internal AnimationState Copy() => (AnimationState)MemberwiseClone();
    }

    public class Animation : Behaviour, IEnumerable
    {
        internal List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName) =>
            states.Add(new AnimationState { name = newName, length = clip.length });

        // Plays the first clip from where its time stands, at its speed.
        public void Play()
        {
            if (states.Count > 0) states[0].playing = true;
        }

        public bool IsPlaying(string name) => states.Any(s => s.name == name && s.playing);

        public IEnumerator GetEnumerator() => states.GetEnumerator();

        internal void Advance(float dt)
        {
            foreach (var s in states.Where(s => s.playing))
            {
                s.time += s.speed * dt;
                if (s.time > s.length || s.time < 0) { s.playing = false; s.time = 0; }
            }
        }
    }

    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }

        // A force acts over one fixed step, as the engine's default force mode does.
        public void AddForce(Vector3 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
    }

    public class Collider : Component
    {
        internal Rigidbody attachedRigidbody => (Rigidbody)GetComponentInParent(typeof(Rigidbody));

        // Distance along the ray to the first hit, or -1.
        internal virtual float Cast(Ray ray) => -1f;
        internal virtual Vector3 HalfExtents => new Vector3();
        internal virtual Vector3 Center => transform.position;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        internal override Vector3 Center => transform.position + transform.rotation * center;

        internal override Vector3 HalfExtents
        {
            get
            {
                // The box's world-aligned bounds.
                Quaternion r = transform.rotation;
                Vector3 h = size * 0.5f, ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
                return new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            }
        }

        internal override float Cast(Ray ray)
        {
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (ray.origin - Center), d = inv * ray.direction, h = size * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return -1f;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside the box does not hit it, as in the engine.
            if (near > far || near < 0) return -1f;
            return near;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Vector3 Center => transform.position + transform.rotation * center;
        internal override Vector3 HalfExtents => new Vector3(radius, radius, radius);

        internal override float Cast(Ray ray)
        {
            Vector3 oc = ray.origin - Center;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - radius * radius;
            float disc = b * b - c;
            if (disc < 0 || c <= 0) return -1f;
            float t = -b - (float)Math.Sqrt(disc);
            return t < 0 ? -1f : t;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }
}
