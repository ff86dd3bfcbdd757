using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Tells that this battle gives no more silver, with the button that goes on.
    /// </summary>
    public class EarnedAllSilverView : View
    {
        public Button ContinueButton;
    }
}
