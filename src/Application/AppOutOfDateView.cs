using TMPro;
using UnityEngine;

namespace BravoNor.Application
{
    /// <summary>
    /// The blocking screen shown when the app is older than the minimum version; it has no way on.
    /// </summary>
    public class AppOutOfDateView : MonoBehaviour
    {
        public TextMeshProUGUI HeaderText;
        public TextMeshProUGUI MessageText;

        public void SetHeaderText(string text)
        {
            HeaderText.text = text;
        }

        public void SetMessageText(string text)
        {
            MessageText.text = text;
        }
    }
}
