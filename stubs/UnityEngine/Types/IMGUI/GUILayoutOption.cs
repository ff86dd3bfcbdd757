// Stand-in for UnityEngine.GUILayoutOption: one layout constraint (kind and value).
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption(string kind, object value)
        {
            Kind = kind;
            Value = value;
        }

        internal string Kind { get; }
        internal object Value { get; }
    }
}
