// Stand-in for UnityEngine.Material: a shader reference plus held property values and keywords.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        /// <summary>
        /// Always _MainTex here; Unity uses the shader's [MainTexture] property when one is
        /// declared.
        /// </summary>
        private static readonly int MainTexId = Shader.PropertyToID("_MainTex");

        private readonly MaterialProperties Properties = new MaterialProperties();
        private readonly HashSet<string> Keywords = new HashSet<string>();

        internal Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }

        public Texture mainTexture
        {
            get => Properties.Get<Texture>(MainTexId);
            set => SetTexture(MainTexId, value);
        }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            Properties.CopyFrom(mat.Properties);
            Keywords.Clear();
            Keywords.UnionWith(mat.Keywords);
        }

        public void SetFloat(int nameID, float value) => Properties.Values[nameID] = value;
        public void SetTexture(int nameID, Texture value) => Properties.Values[nameID] = value;

        public void EnableKeyword(string keyword) => Keywords.Add(keyword);
        public void DisableKeyword(string keyword) => Keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => Keywords.Contains(keyword);
    }
}
