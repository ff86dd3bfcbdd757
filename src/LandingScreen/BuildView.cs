using strange.extensions.mediation.impl;
using TMPro;

namespace BravoNor.LandingScreen
{
    /// <summary>
    /// The build's version in a corner of the landing screen.
    /// </summary>
    public class BuildView : View
    {
        public TextMeshProUGUI BuildText;

        public void SetBuildText(string text)
        {
            BuildText.text = text;
        }
    }
}
