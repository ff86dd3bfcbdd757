/*
 * Loads a prefab-list screen and gives each instantiated prefab's CardInspectionPanelView the card
 * id held in CardId.
 */
using UnityEngine;
using BravoNor.Common;

namespace BravoNor.CardInspection
{
    public class CardInspectionLoadableScreenRequest : PrefabListLoadableScreen 
    {
        public int CardId;

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            instantiatedObject.GetComponent<CardInspectionPanelView>().SetInspectedCard(CardId);
        }
    }
}
