/*
 * Gem counter display made of a count label and an optional buy-more button. The button methods do
 * nothing when no button is assigned, while SetGemCount needs CountLabel to be set.
 */
using strange.extensions.mediation.impl;
using TMPro;
using BravoNor.Store;
using UnityEngine.UI;

namespace BravoNor.Common
{
    public class GemCounterView : View
    {
        public StoreButtonView BuyMoreButton;
        public TextMeshProUGUI CountLabel;

        public void SetBuyMoreButtonEnabled(bool isEnabled)
        {
            if (BuyMoreButton != null)
            {
                BuyMoreButton.gameObject.SetActive(isEnabled);
            }
        }

        public void SetGemCount(int count)
        {
            CountLabel.text = count.ToString();
        }

        public void SetInteractionDisabled(bool disable)
        {
            if (BuyMoreButton != null)
            {
                BuyMoreButton.SetInteractionDisabled(disable);
            }
        }
    }
}
