// Stand-in for UnityEngine.UI.VerticalLayoutGroup: settings of a top-to-bottom layout.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
