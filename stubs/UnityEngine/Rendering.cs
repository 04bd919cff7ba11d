// A stand-in for Unity, not Unity's code: Shader.Find gives one shader per name and a material keeps the values set on it; nothing renders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shaders.Add(name, shader);
            }
            return shader;
        }
    }

    public class Material
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
        }

        // The value of "_Color".
        public Color color { get { return (Color)values["_Color"]; } }

        public void SetColor(string name, Color value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetVector(string name, Vector4 value) { values[name] = value; }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Material material;
        public bool raycastTarget = true;
    }
}
