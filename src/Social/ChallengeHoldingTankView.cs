/*
 * Holding-tank screen view typed to ChallengeHoldingTankConfig. Its escape button dispatches
 * OnEscapeButtonTapped. SetInfoLabel writes text only when an InfoLabel is assigned and does
 * nothing otherwise.
 */
using BravoNor.Common;
using strange.extensions.signal.impl;
using TMPro;

namespace BravoNor.Social
{
    public class ChallengeHoldingTankView : ScreenView<ChallengeHoldingTankConfig>
    {
        public TextMeshProUGUI InfoLabel;
        
        public Signal OnEscapeButtonTapped = new Signal();

        public void EscapeButton()
        {
            OnEscapeButtonTapped.Dispatch();
        }

        public void SetInfoLabel(string infoLabel)
        {
            if (this.InfoLabel != null)
            {
                this.InfoLabel.text = infoLabel;
            }
        }
    }
}
