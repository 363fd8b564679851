// Stand-in for the engine's (Unity's) built-in components and assets: rendering, lights, audio, particles,
// animation, cameras, colliders, rigidbodies and raycasts. They keep the values the scripts set; nothing renders
// and no physics is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        public int width, height, depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public class Shader : Object
    {
        // The shaders in the build; Find gives null for any other name.
        internal static readonly HashSet<string> known = new HashSet<string> { "Standard", "Sprites/Default" };
        internal static void Reset() { known.Clear(); known.Add("Standard"); known.Add("Sprites/Default"); }
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static Shader Find(string name) => known.Contains(name) ? new Shader { name = name } : null;

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            name = source.name;
        }
        Material() { }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.white;
        public void SetColor(string property, Color value) { colors[property] = value; }
        public void SetFloat(string property, float value) { floats[property] = value; }
        /// <summary>
        /// Stores the value under a key of its own, so GetFloat with the property's name does not
        /// see it. In Unity the name and its PropertyToID number reach the same property.
        /// </summary>
        public void SetFloat(int propertyId, float value) { floats["#" + propertyId] = value; }
        public float GetFloat(string property) => floats.TryGetValue(property, out float f) ? f : 0;
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class TerrainData : Object { }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material((Shader)null);
        [NonSerialized] Material instance;

        // The renderer's own copy, made on first use.
        public Material material
        {
            get => instance ?? (instance = new Material(sharedMaterial));
            set { instance = value; sharedMaterial = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        // Two points to start with, as the engine's line has.
        public readonly List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.forward };
        public float startWidth, endWidth;
        public Color startColor = Color.white, endColor = Color.white;

        public int positionCount
        {
            get => positions.Count;
            set
            {
                while (positions.Count < value) positions.Add(Vector3.zero);
                if (positions.Count > value) positions.RemoveRange(value, positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public enum LightType { Spot, Directional, Point, Area }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));

        // A plain ray from the camera along its forward axis.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        float volumeValue = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] public readonly List<AudioClip> playedOneShots = new List<AudioClip>();
        [NonSerialized] public int playCount;

        public AudioClip clip { get; set; }
        public float volume { get => volumeValue; set => volumeValue = Mathf.Clamp(value, 0f, 1f); }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying => playing;

        /// <summary>
        /// Nothing ends play here: isPlaying stays true until Stop, while in Unity a clip that does
        /// not loop stops by itself at its end.
        /// </summary>
        public void Play() { playing = true; playCount++; time = 0; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { playedOneShots.Add(clip); }
        /// <summary>
        /// The volume scale is ignored here; Unity multiplies the one-shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { playedOneShots.Add(clip); }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float maxAngularVelocity { get; set; } = 7f;

        static Vector3 Change(Vector3 f, ForceMode mode, float mass)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return f / mass;
                case ForceMode.VelocityChange: return f;
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                default: return f * Time.fixedDeltaTime / mass;
            }
        }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        /// <summary>
        /// The velocity changes at once here, while Unity applies added forces at the next physics
        /// step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += Change(force, mode, mass); }
        public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
        /// <summary>
        /// In Force and Impulse modes the torque is divided by mass here, where Unity uses the
        /// body's inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode) { if (!isKinematic) angularVelocity += Change(torque, mode, mass); }
        public void AddRelativeTorque(Vector3 torque) => AddRelativeTorque(torque, ForceMode.Force);
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) => AddTorque(transform.rotation * torque, mode);
    }

    // A box of the object's scale around its position; the subclasses keep their own shape values.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal virtual Vector3 Extents
        {
            get
            {
                Vector3 s = transform.localToWorldMatrix.MultiplyPoint3x4(size / 2) - transform.position;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// Only the object's own x scale counts here; Unity scales the radius by the largest
        /// absolute value of the object's world scale.
        /// </summary>
        internal override Vector3 Extents => Vector3.one * radius * Math.Abs(transform.localScale.x);
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>
        /// The object's scale plays no part here, unlike Unity, where a capsule grows with it.
        /// </summary>
        internal override Vector3 Extents => new Vector3(radius, height / 2, radius);
    }

    public class CharacterController : Collider
    {
        public Vector3 velocity { get; set; }
        /// <summary>
        /// Fixed extents here, whereas Unity's CharacterController takes its size from its own
        /// radius and height settings.
        /// </summary>
        internal override Vector3 Extents => new Vector3(0.5f, 1f, 0.5f);
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(origin, direction, out hit, Mathf.Infinity);

        // The ray against the bounds of the active colliders, nearest first; a collider holding the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Engine.components.OfType<Collider>())
            {
                if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                Vector3 min = c.transform.position - c.Extents, max = c.transform.position + c.Extents;
                float tNear = 0, tFar = float.MaxValue;
                int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
                    float v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (Math.Abs(v) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tNear) { tNear = t1; axis = i; }
                    tFar = Math.Min(tFar, t2);
                    miss = tNear > tFar;
                }
                if (miss || axis < 0 || tNear > best) continue;
                best = tNear;
                found = true;
                Vector3 n = axis == 0 ? new Vector3(-Math.Sign(d.x), 0, 0) : axis == 1 ? new Vector3(0, -Math.Sign(d.y), 0) : new Vector3(0, 0, -Math.Sign(d.z));
                hit = new RaycastHit { point = origin + d * tNear, normal = n, distance = tNear, collider = c };
            }
            return found;
        }
    }
}
