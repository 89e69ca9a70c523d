// Stand-in for UnityEngine's built-in components: Camera, renderers, AudioSource, Animation, colliders, Rigidbody (Unity is not rebuilt; see README).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Projection is a plain orthographic one for every camera (perspective ones too): the view is
    /// 2*orthographicSize high and aspect times as wide, centred on the camera, along its rotation;
    /// screen = viewport * (Screen.width, Screen.height); z is the distance along the camera's forward.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        [SerializeField] private bool m_orthographic = true;
        [SerializeField] private float m_orthographicSize = 5f;
        [SerializeField] private float m_fieldOfView = 60f;
        [SerializeField] private float m_nearClipPlane = 0.3f;
        [SerializeField] private float m_farClipPlane = 1000f;
        [SerializeField] private float m_depth;
        [SerializeField] private Color m_backgroundColor = Color.black;

        /// <summary>The enabled camera on an active object tagged MainCamera, or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects.ToArray())
                    if (!go.m_destroyed && go.CompareTag("MainCamera") && go.activeInHierarchy)
                        foreach (Component c in go.m_components)
                            if (c is Camera cam && cam.enabled && !cam.m_destroyed)
                                return cam;
                return null;
            }
        }

        public bool orthographic { get { return m_orthographic; } set { m_orthographic = value; } }
        public float orthographicSize { get { return m_orthographicSize; } set { m_orthographicSize = value; } }
        public float fieldOfView { get { return m_fieldOfView; } set { m_fieldOfView = value; } }
        public float nearClipPlane { get { return m_nearClipPlane; } set { m_nearClipPlane = value; } }
        public float farClipPlane { get { return m_farClipPlane; } set { m_farClipPlane = value; } }
        public float depth { get { return m_depth; } set { m_depth = value; } }
        public Color backgroundColor { get { return m_backgroundColor; } set { m_backgroundColor = value; } }
        public float aspect { get { return Screen.height == 0 ? 1f : Screen.width / (float)Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = 2f * m_orthographicSize, w = h * aspect;
            return new Vector3(l.x / w + 0.5f, l.y / h + 0.5f, l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = 2f * m_orthographicSize, w = h * aspect;
            Vector3 l = new Vector3((position.x - 0.5f) * w, (position.y - 0.5f) * h, position.z);
            return transform.position + transform.rotation * l;
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, m_nearClipPlane)), transform.forward);
        }

        public Ray ViewportPointToRay(Vector3 pos) { return ScreenPointToRay(ViewportToScreenPoint(pos)); }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_enabled = true;
        [SerializeField] private Material[] m_materials = { new Material() };

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public Material[] materials { get { return (Material[])m_materials.Clone(); } set { m_materials = value ?? new Material[0]; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public Material material { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public bool isVisible { get { return m_enabled && gameObject.activeInHierarchy; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] private Mesh m_sharedMesh;
        [SerializeField] private Transform[] m_bones = new Transform[0];

        public Mesh sharedMesh { get { return m_sharedMesh; } set { m_sharedMesh = value; } }
        public Transform[] bones { get { return (Transform[])m_bones.Clone(); } set { m_bones = value ?? new Transform[0]; } }
    }

    public sealed class CanvasRenderer : Component
    {
        [SerializeField] private Material m_material;
        [SerializeField] private float m_alpha = 1f;

        public Material GetMaterial() { return m_material; }
        public void SetMaterial(Material material, int index) { m_material = material; }
        public float GetAlpha() { return m_alpha; }
        public void SetAlpha(float alpha) { m_alpha = alpha; }
    }

    /// <summary>Plays nothing: isPlaying is true from Play until Stop, or until clip.length seconds of game time pass (unless loop).</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_clip;
        [SerializeField] private float m_volume = 1f;
        [SerializeField] private float m_pitch = 1f;
        [SerializeField] private bool m_loop;
        [SerializeField] private bool m_mute;
        [SerializeField] private float m_spatialBlend;
        [SerializeField] private float m_minDistance = 1f;
        [SerializeField] private float m_maxDistance = 500f;
        private bool m_playing;
        private float m_startTime;

        public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_pitch; } set { m_pitch = value; } }
        public bool loop { get { return m_loop; } set { m_loop = value; } }
        public bool mute { get { return m_mute; } set { m_mute = value; } }
        public float spatialBlend { get { return m_spatialBlend; } set { m_spatialBlend = Mathf.Clamp01(value); } }
        public float minDistance { get { return m_minDistance; } set { m_minDistance = value; } }
        public float maxDistance { get { return m_maxDistance; } set { m_maxDistance = value; } }

        public bool isPlaying
        {
            get
            {
                return m_playing && m_clip != null && isActiveAndEnabled
                    && (m_loop || Time.time - m_startTime < m_clip.length);
            }
        }

        public void Play()
        {
            m_playing = true;
            m_startTime = Time.time;
        }

        public void Stop() { m_playing = false; }
        public void Pause() { m_playing = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    /// <summary>
    /// One named animation state. No clips exist: length is 0 unless the host sets it (the art's length).
    /// </summary>
    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public float length { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; } = WrapMode.Default;
    }

    /// <summary>
    /// Legacy animation without clips. Play(name) plays that state until Stop or another Play; a state
    /// that does not loop ends once length/speed seconds of game time have passed and a frame has gone by.
    /// </summary>
    public sealed class Animation : Behaviour, IEnumerable<AnimationState>
    {
        [SerializeField] private WrapMode m_wrapMode = WrapMode.Default;
        private readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        private AnimationState m_current;
        private float m_startTime;
        private int m_startFrame;

        public WrapMode wrapMode { get { return m_wrapMode; } set { m_wrapMode = value; } }

        public AnimationState this[string name]
        {
            get
            {
                if (!m_states.TryGetValue(name, out AnimationState s))
                    m_states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        public bool Play() { return m_current != null && Play(m_current.name); }

        public bool Play(string animation)
        {
            m_current = this[animation];
            m_current.time = 0f;
            m_startTime = Time.time;
            m_startFrame = Time.frameCount;
            return true;
        }

        public bool CrossFade(string animation) { return Play(animation); }
        public bool CrossFade(string animation, float fadeLength) { return Play(animation); }
        public void Stop() { m_current = null; }
        public void Stop(string name) { if (m_current != null && m_current.name == name) m_current = null; }

        public bool isPlaying
        {
            get
            {
                if (m_current == null || !isActiveAndEnabled)
                    return false;
                WrapMode w = m_current.wrapMode == WrapMode.Default ? m_wrapMode : m_current.wrapMode;
                if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever)
                    return true;
                float speed = m_current.speed == 0f ? 1f : System.Math.Abs(m_current.speed);
                return Time.frameCount == m_startFrame || Time.time - m_startTime < m_current.length / speed;
            }
        }

        public bool IsPlaying(string name) { return isPlaying && m_current.name == name; }

        public IEnumerator<AnimationState> GetEnumerator() { return m_states.Values.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A trigger volume; see UnityHost for when OnTriggerEnter/Stay/Exit are sent.</summary>
    public class Collider : Component
    {
        [SerializeField] private bool m_enabled = true;
        [SerializeField] private bool m_isTrigger;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        /// <summary>Kept but not required: any overlapping pair with a Rigidbody gets trigger messages.</summary>
        public bool isTrigger { get { return m_isTrigger; } set { m_isTrigger = value; } }
        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    /// <summary>World bounds: centre through the transform, size scaled by lossyScale (rotation ignored).</summary>
    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_center = Vector3.zero;
        [SerializeField] private Vector3 m_size = Vector3.one;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public Vector3 size { get { return m_size; } set { m_size = value; } }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(m_size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(m_center), new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
        }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] private Vector3 m_center = Vector3.zero;
        [SerializeField] private float m_radius = 0.5f;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public float radius { get { return m_radius; } set { m_radius = value; } }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = m_radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(m_center), Vector3.one * (2f * r));
            }
        }
    }

    /// <summary>No physics: it only marks its object for trigger messages; nothing moves it.</summary>
    public sealed class Rigidbody : Component
    {
        [SerializeField] private bool m_isKinematic;
        [SerializeField] private bool m_useGravity = true;

        public bool isKinematic { get { return m_isKinematic; } set { m_isKinematic = value; } }
        public bool useGravity { get { return m_useGravity; } set { m_useGravity = value; } }
        public Vector3 velocity { get; set; }
    }
}
