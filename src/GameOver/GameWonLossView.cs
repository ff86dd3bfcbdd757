using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.GameOver
{
    /// <summary>
    /// The match result over the board, with the button that goes on to the rewards.
    /// </summary>
    public class GameWonLossView : View
    {
        public TextMeshProUGUI ResultText;
        public Button ContinueButton;

        public void SetResultText(string text)
        {
            ResultText.text = text;
        }
    }
}
