/*
 * Abstract base for store screens. It turns close and retry-offers button presses into signals,
 * toggles a loading spinner and an offline message, and can hide its content through an optional
 * child object. Subclasses decide how existing offers are cleared and how scrolling is switched.
 */
using UnityEngine.UI;
using UnityEngine;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace BravoNor.Store
{
    public abstract class StoreView : View
    {
        public Button CloseButton;
        public AssetLoadingSpinnerView LoadingIndicator;
        public GameObject OfflineMessage;
        public GameObject VisibleGameObjectChild;

        /// <summary>
        /// Each view instance owns its own signals, and mediators subscribe to these fields
        /// directly.
        /// </summary>
        public readonly Signal CloseButtonPressedSignal = new Signal();
        public readonly Signal GetOffersRetryButtonPressedSignal = new Signal();

        public void OnCloseButtonClicked()
        {
            CloseButtonPressedSignal.Dispatch();
        }

        public abstract void ClearExistingOffers();

        public abstract void SetScrollingEnabled(bool isEnabled);

        public void ShowLoading()
        {
            LoadingIndicator.Show();
        }

        public void HideLoading()
        {
            LoadingIndicator.Hide();
        }

        public void ShowOfflineMessage()
        {
            OfflineMessage.SetActive(true);
        }

        public void HideOfflineMessage()
        {
            OfflineMessage.SetActive(false);
        }

        /// <summary>
        /// Only raises the signal; the offline message stays visible until HideOfflineMessage is
        /// called.
        /// </summary>
        public void HandleRetryGetOffers()
        {
            GetOffersRetryButtonPressedSignal.Dispatch();
        }

        public void SetVisible(bool visible)
        {
            // With no child assigned, the call does nothing.
            if (VisibleGameObjectChild != null)
            {
                VisibleGameObjectChild.SetActive(visible);
            }
        }
    }
}
