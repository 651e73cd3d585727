// Stand-in for UnityEngine's visual assets and components (the Unity engine is not here): textures, sprites, materials, renderers and canvas groups keep their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        byte[] data;

        /// <summary>
        /// Unlike Unity, the format and mipmap flag are ignored, so the texture keeps only its
        /// width and height.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        // Keeps the file's bytes and reads its size from a PNG or JPEG header.
        public bool LoadImage(byte[] bytes)
        {
            // Unlike Unity, no pixels are decoded: a PNG or baseline JPEG only changes the size,
            // and any other data leaves it unchanged and gives false.
            data = bytes;
            if (bytes.Length > 24 && bytes[0] == 0x89 && bytes[1] == 'P')
            {
                width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
                return true;
            }
            for (int index = 2; bytes.Length > 4 && bytes[0] == 0xFF && bytes[1] == 0xD8 && index + 8 < bytes.Length;)
            {
                byte marker = bytes[index + 1];
                if (marker >= 0xC0 && marker <= 0xC2)
                {
                    height = bytes[index + 5] << 8 | bytes[index + 6];
                    width = bytes[index + 7] << 8 | bytes[index + 8];
                    return true;
                }
                index += 2 + (bytes[index + 2] << 8 | bytes[index + 3]);
            }
            return false;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// Unlike Unity, the rect and pivot are ignored, and the sprite takes its name from the
        /// texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }

        internal static Sprite Placeholder(string name)
        {
            Texture2D texture = new Texture2D(4, 4, TextureFormat.RGB24, false) { name = name };
            return new Sprite { texture = texture, name = name };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public float GetFloat(string propertyName)
        {
            return floats.TryGetValue(propertyName, out float value) ? value : 0f;
        }

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public void SetColor(string propertyName, Color value)
        {
            colors[propertyName] = value;
        }

        // No texture is ever assigned to a stand-in material.
        public Texture GetTexture(string propertyName)
        {
            return null;
        }
    }

    public class Renderer : Component
    {
        Material instanceMaterial;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }

        // As in Unity, reading material gives this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                if (instanceMaterial == null || sharedMaterial != instanceMaterial)
                {
                    instanceMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material("Default-Material");
                    sharedMaterial = instanceMaterial;
                }
                return instanceMaterial;
            }
            set
            {
                instanceMaterial = value;
                sharedMaterial = value;
            }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
    }
}
