using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.Common
{
    /// <summary>
    /// The top bar's silver count, with an optional button into the store.
    /// </summary>
    public class SilverCounterView : View
    {
        public Button StoreButton;
        public TextMeshProUGUI CountLabel;

        public void SetSilverCount(int count)
        {
            CountLabel.text = count.ToString();
        }

        public void SetStoreButtonInteractive(bool interactive)
        {
            if (StoreButton != null)
            {
                StoreButton.interactable = interactive;
            }
        }
    }
}
