// Stand-in for UnityEngine's asset types: TextAsset, AudioClip, Texture, Texture2D, Sprite, Material, Mesh (Unity is not rebuilt; see README).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>A text or binary file under Resources.</summary>
    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public byte[] bytes { get { return (byte[])m_bytes.Clone(); } }

        /// <summary>The bytes as UTF-8 (a byte-order mark is dropped).</summary>
        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }
    }

    /// <summary>A blank sound: no samples; an AudioSource "plays" it for length seconds (1 unless set).</summary>
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>A blank texture: no pixels are kept.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

        public Material() { }

        public int renderQueue { get; set; } = 2000;

        public void SetTexture(string name, Texture value) { m_textures[name] = value; }
        public Texture GetTexture(string name) { return m_textures.TryGetValue(name, out Texture t) ? t : null; }
    }

    /// <summary>A mesh without geometry: CombineMeshes only counts the submeshes it was given.</summary>
    public class Mesh : Object
    {
        public int subMeshCount { get; set; } = 1;

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            subMeshCount = mergeSubMeshes ? 1 : combine.Length;
        }
    }
}
