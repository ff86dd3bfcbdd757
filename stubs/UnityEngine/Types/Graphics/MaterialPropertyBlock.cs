// Stand-in for UnityEngine.MaterialPropertyBlock: per-renderer property overrides, held as values.
namespace UnityEngine
{
    public sealed class MaterialPropertyBlock
    {
        internal readonly MaterialProperties Properties = new MaterialProperties();

        public bool isEmpty => Properties.Values.Count == 0;

        public void Clear() => Properties.Values.Clear();

        public void SetFloat(int nameID, float value) => Properties.Values[nameID] = value;
        public float GetFloat(int nameID) => Properties.Get<float>(nameID);
        public void SetColor(int nameID, Color value) => Properties.Values[nameID] = value;
        public Color GetColor(int nameID) => Properties.Get<Color>(nameID);
        public void SetVector(int nameID, Vector4 value) => Properties.Values[nameID] = value;
        public Vector4 GetVector(int nameID) => Properties.Get<Vector4>(nameID);
        public void SetMatrix(int nameID, Matrix4x4 value) => Properties.Values[nameID] = value;
        public Matrix4x4 GetMatrix(int nameID) => Properties.Get<Matrix4x4>(nameID);
        public void SetTexture(int nameID, Texture value) => Properties.Values[nameID] = value;
        public Texture GetTexture(int nameID) => Properties.Get<Texture>(nameID);
    }
}
