// Stand-in for UnityEngine (outside code, not available here): textures, sprites, renderers, Animator, ParticleSystem, audio.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { w = width; h = height; }

        /// <summary>Takes the size from a PNG or JPEG header; false (size kept) when the bytes are neither.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = Be32(data, 16); h = Be32(data, 20);
                return true;
            }
            if (data[0] != 0xFF || data[1] != 0xD8) return false;
            for (int i = 2; i + 8 < data.Length;)
            {
                if (data[i] != 0xFF) { i++; continue; }
                int m = data[i + 1];
                if (m == 0xFF) { i++; continue; }
                if (m == 0x01 || m >= 0xD0 && m <= 0xD9) { i += 2; continue; }
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                {
                    h = data[i + 5] << 8 | data[i + 6]; w = data[i + 7] << 8 | data[i + 8];
                    return true;
                }
                i += 2 + (data[i + 2] << 8 | data[i + 3]);
            }
            return false;
        }
        static int Be32(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
    }

    public class Sprite : Object { }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        Sprite spriteField;
        public Sprite sprite { get { return spriteField; } set { spriteField = value; } }
    }

    /// <summary>Only switched on and off by the game (Behaviour.enabled).</summary>
    public class Animator : Behaviour { }

    public class ParticleSystem : Component
    {
        Color startColorField = Color.white;
        public Color startColor { get { return startColorField; } set { startColorField = value; } }
    }

    public class AudioClip : Object
    {
        float lengthField;
        /// <summary>
        /// Nothing sets the field, so this is always 0 here; Unity returns the clip's length in
        /// seconds.
        /// </summary>
        public float length { get { return lengthField; } }
    }

    public class AudioSource : Behaviour
    {
        AudioClip clipField;
        bool loopField;
        public AudioClip clip { get { return clipField; } set { clipField = value; } }
        public bool loop { get { return loopField; } set { loopField = value; } }
        /// <summary>No sound here.</summary>
        public void Play() { }
    }
}
