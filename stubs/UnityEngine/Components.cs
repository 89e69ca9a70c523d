// Stand-in for UnityEngine's built-in components: Camera, renderers, AudioSource, Animation, colliders, Rigidbody (Unity is not rebuilt; see README).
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
        [SerializeField] private float m_nearClipPlane = 0.3f;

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

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, m_nearClipPlane)), transform.forward);
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material[] m_materials = { new Material() };

        public Material[] materials { get { return (Material[])m_materials.Clone(); } set { m_materials = value ?? new Material[0]; } }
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

        public Material GetMaterial() { return m_material; }
    }

    /// <summary>Plays nothing: isPlaying is true from Play until Stop, or until clip.length seconds of game time pass (unless loop).</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_clip;
        [SerializeField] private float m_volume = 1f;
        [SerializeField] private bool m_loop;
        [SerializeField] private float m_spatialBlend;
        [SerializeField] private float m_minDistance = 1f;
        private bool m_playing;
        private float m_startTime;

        public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_loop; } set { m_loop = value; } }
        public float spatialBlend { get { return m_spatialBlend; } set { m_spatialBlend = Mathf.Clamp01(value); } }
        public float minDistance { get { return m_minDistance; } set { m_minDistance = value; } }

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
    }

    /// <summary>
    /// Legacy animation without clips: Play(name) has nothing to play.
    /// </summary>
    public sealed class Animation : Behaviour
    {
        public bool Play(string animation)
        {
            return true;
        }
    }

    /// <summary>A trigger volume; see UnityHost for when OnTriggerEnter/Stay/Exit are sent.</summary>
    public class Collider : Component
    {
        [SerializeField] private bool m_enabled = true;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    /// <summary>World bounds: centre through the transform, size scaled by lossyScale (rotation ignored).</summary>
    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_center = Vector3.zero;
        [SerializeField] private Vector3 m_size = Vector3.one;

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

        public bool isKinematic { get { return m_isKinematic; } set { m_isKinematic = value; } }
    }
}
