// Stand-in for TMPro.TextMeshProUGUI: the canvas text component.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
