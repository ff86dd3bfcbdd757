// Stand-in for UnityEngine.UI.HorizontalLayoutGroup: settings of a left-to-right layout.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
