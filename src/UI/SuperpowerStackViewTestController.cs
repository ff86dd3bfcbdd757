/*
 * Scene controller that runs the superpower stack view with a local card data mapper and a plain
 * instantiator, without injection.
 */
using BravoNor.Common;
using BravoNor.CardInspection;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.UI
{
    public class SuperpowerStackViewTestController : MonoBehaviour
    {
        public SuperpowerStackView SuperpowerStack;
        public SuperpowerStackViewData ViewData;
        
        private void Start ()
        {
            CardDataMapper cardDataProvider = new CardDataMapper();
            for (var i = 0; i < ViewData.CardIds.Count; i++)
            {
                // Each id gets a default CardData, so lookups in the view find an entry.
                cardDataProvider.SetCardData(ViewData.CardIds[i], new CardData());
            }

            // A null keyword provider makes the view skip link setup. InitializeLocStrings is not
            // called, so the text stays as set in the prefab.
            SuperpowerStack.InitializeView(ViewData, null, new SimpleUnityGameObjectInstantiator(), cardDataProvider);
        }
    }
}
