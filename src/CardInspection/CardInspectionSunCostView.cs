/*
 * Keeps the last faction and cost it was given and sets the badges and label to match. Hide and
 * ShowAndSetSunCost switch the whole object off and on.
 */
using BravoNor.Engine;
using TMPro;
using UnityEngine;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// The cost badge: sun for plants, brains for zombies. The badges and label are optional.
    /// </summary>
    public class CardInspectionSunCostView : MonoBehaviour
    {
        public GameObject SunBadge;
        public GameObject BrainBadge;
        public TextMeshPro CostLabel;

        public FactionType Faction { get; private set; }
        public int SunCost { get; private set; }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetFaction(FactionType faction)
        {
            Faction = faction;
            if (SunBadge != null)
            {
                // Any faction other than Zombies shows the sun badge, so when both badges exist
                // exactly one of them is active.
                SunBadge.SetActive(faction != FactionType.Zombies);
            }
            if (BrainBadge != null)
            {
                BrainBadge.SetActive(faction == FactionType.Zombies);
            }
        }

        public void ShowAndSetSunCost(int sunCost)
        {
            SunCost = sunCost;
            // Activating the object undoes an earlier Hide. A cost of 3 shows as "3".
            gameObject.SetActive(true);
            if (CostLabel != null)
            {
                CostLabel.text = sunCost.ToString();
            }
        }
    }
}
