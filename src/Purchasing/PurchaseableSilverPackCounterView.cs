using strange.extensions.mediation.impl;
using TMPro;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// On a silver offer: how many silver packs the player can buy now.
    /// </summary>
    public class PurchaseableSilverPackCounterView : View
    {
        public TextMeshProUGUI CountText;

        public void SetCount(int count)
        {
            CountText.text = count.ToString();
        }
    }
}
