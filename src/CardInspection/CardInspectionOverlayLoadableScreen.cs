using BravoNor.Common;
using UnityEngine;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// Hands the overlay config to the overlay view once its prefab is instantiated.
    /// </summary>
    public class CardInspectionOverlayLoadableScreen : PrefabListLoadableScreen
    {
        public CardInspectionOverlayConfig Config;

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            var overlayView = instantiatedObject.GetComponent<CardInspectionOverlayView>();
            if (overlayView != null)
            {
                overlayView.SetConfig(Config);
            }
        }
    }
}
