/*
 * Unity view for the persistent store, with three tabs whose content transforms hold the offer
 * objects. The button handlers only dispatch the chosen tab through a signal. The mediator answers
 * by calling ShowTab, which activates one tab, drives the selected-tab animation and forces that
 * tab's text labels to re-render. Offers are parented into a tab's content by the Add methods, and
 * GetOwningTab maps an offer back to its tab through the hierarchy. Clearing, scroll toggling and
 * the featured badge all act on these same tab and content references.
 */
using BravoNor.UI;
using System;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Signal = strange.extensions.signal.impl.Signal;

namespace BravoNor.Store
{
    /// <summary>
    /// A multi-tabbed view for displaying offers for a persistent store.
    /// </summary>
    public class PersistentStoreView : StoreView
    {
        /// <summary>
        /// Each tab root carries the ScrollRect used by SetScrollingEnabled, while its content
        /// transform is the parent for offer views.
        /// </summary>
        public UIBehaviour PacksTab;
        public Transform PacksContent;

        public UIBehaviour GemsTab;
        public Transform GemsContent;

        public UIBehaviour FeaturedTab;
        public Transform FeaturedContent;

        public AnimatedToggleView SelectedTabAnimatorView;

        public GameObject NoFeaturedOffersMessage;

        public GameObject FeaturedOfferNotificationBadge;
        public TextMeshProUGUI FeaturedOfferNotificationCount;

        /// <summary>
        /// Raised by the three button handlers with the chosen tab; the view does not switch tabs
        /// on its own when pressed.
        /// </summary>
        public Signal<StoreTab> TabButtonPressedSignal = new Signal<StoreTab>();
        /// <summary>
        /// Default means no tab was requested, and the mediator's ShowStore maps it to Packs.
        /// </summary>
        public StoreTab DefaultStoreTab = StoreTab.Default;

        /// <summary>
        /// Duration and easing that the mediator passes to the scroll tween that brings an offer
        /// into view.
        /// </summary>
        public float FocusTweenTime;
        public LeanTweenType FocusTweenType;

        public void PacksButtonPressed()
        {
            TabButtonPressedSignal.Dispatch(StoreTab.Packs);
        }

        public void GemsButtonPressed()
        {
            TabButtonPressedSignal.Dispatch(StoreTab.Gems);
        }

        public void FeaturedButtonPressed()
        {
            TabButtonPressedSignal.Dispatch(StoreTab.Featured);
        }

        public void ShowTab(StoreTab storeTab)
        {
            // All three tabs are set before the switch, so a value outside Packs, Gems and
            // Featured deactivates every tab and then throws.
            PacksTab.gameObject.SetActive(storeTab == StoreTab.Packs);
            GemsTab.gameObject.SetActive(storeTab == StoreTab.Gems);
            FeaturedTab.gameObject.SetActive(storeTab == StoreTab.Featured);

            TextMeshProUGUI[] textLabelsToWorkAroundBugToRerenderMeshes;
            switch(storeTab)
            {
                case StoreTab.Packs:
                    textLabelsToWorkAroundBugToRerenderMeshes = PacksTab.GetComponentsInChildren<TextMeshProUGUI>();
                    SelectedTabAnimatorView.PacksTabSelected();
                    break;
                case StoreTab.Gems:
                    textLabelsToWorkAroundBugToRerenderMeshes = GemsTab.GetComponentsInChildren<TextMeshProUGUI>();
                    SelectedTabAnimatorView.GemsTabSelected();
                    break;
                case StoreTab.Featured:
                    // The empty-featured message is refreshed only when the Featured tab is shown,
                    // based on the current child count of its content.
                    NoFeaturedOffersMessage.SetActive(!HasFeaturedOffers());
                    textLabelsToWorkAroundBugToRerenderMeshes = FeaturedTab.GetComponentsInChildren<TextMeshProUGUI>();
                    SelectedTabAnimatorView.FeaturedTabSelected();
                    break;
                default:
                    throw new ArgumentException($"Unhandled tab: {storeTab}");
            }
            // Workaround for bug that leaves the offers for a disabled tab in a state that doesn't render
            // even when the tab is enabled again.
            foreach(var label in textLabelsToWorkAroundBugToRerenderMeshes)
            {
                label.hasChanged = true;
            }
        }

        private bool HasFeaturedOffers()
        {
            // This counts direct children only. Offers destroyed this frame by ClearExistingOffers
            // still count until Unity removes them at the end of the frame.
            return FeaturedContent.transform.childCount > 0;
        }

        public void AddOfferToPacks(GameObject offerView)
        {
            // With worldPositionStays set to false, the offer keeps its local layout values and
            // does not preserve its world position under the new parent.
            offerView.transform.SetParent(PacksContent, false);
        }

        public void AddOfferToGems(GameObject offerView)
        {
            offerView.transform.SetParent(GemsContent, false);
        }

        public void AddOfferToFeatured(GameObject offerView)
        {
            offerView.transform.SetParent(FeaturedContent, false);
        }

        public StoreTab GetOwningTab(GameObject offerView)
        {
            // IsChildOf matches at any depth and also matches the transform itself. The checks run
            // in the order Packs, Featured, Gems, and an object under none of them yields Default.
            if (offerView.transform.IsChildOf(PacksContent))
            {
                return StoreTab.Packs;
            }
            if (offerView.transform.IsChildOf(FeaturedContent))
            {
                return StoreTab.Featured;
            }
            if (offerView.transform.IsChildOf(GemsContent))
            {
                return StoreTab.Gems;
            }
            return StoreTab.Default;
        }

        public override void ClearExistingOffers()
        {
            // Destroy is deferred to the end of the frame, so the child list does not change while
            // it is being iterated.
            foreach(Transform oldOfferView in PacksContent.transform)
            {
                Destroy(oldOfferView.gameObject);
            }
            foreach(Transform oldOfferView in GemsContent.transform)
            {
                Destroy(oldOfferView.gameObject);
            }
            foreach(Transform oldOfferView in FeaturedContent.transform)
            {
                Destroy(oldOfferView.gameObject);
            }
        }

        public override void SetScrollingEnabled(bool isEnabled)
        {
            // Only vertical scrolling is toggled. Each tab needs a ScrollRect on its own object,
            // because GetComponent returns null otherwise and the assignment throws.
            PacksTab.GetComponent<ScrollRect>().vertical = isEnabled;
            GemsTab.GetComponent<ScrollRect>().vertical = isEnabled;
            FeaturedTab.GetComponent<ScrollRect>().vertical = isEnabled;
        }

        public void SetFeaturedOfferNotificationBadgeCount(int count)
        {
            // Zero or a negative count hides the badge. The count text is only written when the
            // badge is shown, so while hidden it keeps its last value.
            if (count <= 0)
            {
                FeaturedOfferNotificationBadge.SetActive(false);
            }

            else
            {
                FeaturedOfferNotificationBadge.SetActive(true);
                FeaturedOfferNotificationCount.text = count.ToString();
            }
        }
    }
}
