// Part of the Unity engine stand-in: rendering types kept as plain data (renderers, materials, text, textures, fog, lightmaps); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material material_;

        public Material material
        {
            get
            {
                // Unity's material getter returns an instance copy of the shared material, but
                // this stub makes a fresh white Material on the first read and keeps it.
                if (material_ == null)
                {
                    material_ = new Material();
                }
                return material_;
            }
        }

        // The size of a unit box scaled by the transform.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds { size = new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)) };
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Material : Object
    {
        /// <summary>
        /// Vectors are only stored here and nothing reads them back, whereas Unity passes them to
        /// the shader.
        /// </summary>
        Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Color color = Color.white;

        public void SetVector(string name, Vector4 value)
        {
            vectors[name] = value;
        }

    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogStartDistance = 0f;
        public static float fogEndDistance = 300f;
    }

    public class LightmapData
    {
        public Texture2D lightmapFar;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }
}
