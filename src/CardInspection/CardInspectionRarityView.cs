/*
 * Shows one rarity badge. SetRarity hides all five holders, activates the one chosen from rarity
 * and set, passes the rarity as an integer to the badge animator, and writes the same label text
 * to all five labels. Hiding comes first so that at most one holder is left visible.
 */
using UnityEngine;
using TMPro;
using strange.extensions.mediation.impl;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;

namespace BravoNor.CardInspection
{
    public class CardInspectionRarityView : View 
    {
        public GameObject CommonRarityHolder;
        public TextMeshProUGUI CommonRarityLabel;

        public GameObject UncommonRarityHolder;
        public TextMeshProUGUI UncommonRarityLabel;

        public GameObject RareRarityHolder;
        public TextMeshProUGUI RareRarityLabel;

        public GameObject SuperRareRarityHolder;
        public TextMeshProUGUI SuperRareRarityLabel;

		public GameObject LegendaryRarityHolder;
        public TextMeshProUGUI LegendaryRarityLabel;
		
        public Animator BadgeAnimator;
        public string BadgeAnimatorRarityParameter;
        
        public void SetRarity(RarityValue rarity, string labelText, string set)
        {
            HideAllRarities();
            SetRarityVisible(rarity, set);
            SetAnimatorParam(rarity);
            SetRarityLabels(labelText);
        }

        private void SetRarityLabels(string text)
        {
            string labelText = text;
            CommonRarityLabel.text = labelText;
            UncommonRarityLabel.text = labelText;
            RareRarityLabel.text = labelText;
            SuperRareRarityLabel.text = labelText;
            // All five labels get the same text, so whichever holder is active shows it.
            LegendaryRarityLabel.text = labelText;
        }
        
        public void HideAllRarities()
        {
            CommonRarityHolder.SetActive(false);
            UncommonRarityHolder.SetActive(false);
            RareRarityHolder.SetActive(false);
            SuperRareRarityHolder.SetActive(false);
            LegendaryRarityHolder.SetActive(false);
        }

        public void SetRarityVisible(RarityValue rarity, string set)
        {
            // For a set where CardData.IsRarityZero is true, the common holder is shown whatever
            // the rarity value.
            if (CardData.IsRarityZero(set))
            {
                CommonRarityHolder.SetActive(true);
            }
            else
            {
                // A rarity value with no case here leaves every holder hidden.
                switch (rarity)
                {
                    case RarityValue.Common:
                        UncommonRarityHolder.SetActive(true);
                        break;
                    case RarityValue.Uncommon:
                        RareRarityHolder.SetActive(true);
                        break;
                    case RarityValue.Rare:
                        SuperRareRarityHolder.SetActive(true);
                        break;
                    case RarityValue.Epic:
                        LegendaryRarityHolder.SetActive(true);
                        break;
                }
            }
        }

        private void SetAnimatorParam(RarityValue rarity)
        {
            // Skipped when there is no animator or parameter name; the parameter receives the
            // enum's integer value.
            if (BadgeAnimator != null && !string.IsNullOrEmpty(BadgeAnimatorRarityParameter))
            {
                BadgeAnimator.SetInteger(BadgeAnimatorRarityParameter, (int)rarity);
            }
        }
    }
}
