/*
 * Store entry button view. A tap becomes OnButtonTappedSignal unless interaction is disabled, a
 * numeric notification badge can be shown, and a banner can count down to an offer's expiration.
 * The countdown component is added on first use and reused afterwards, and it hides the banner
 * through its completion listener.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using View = strange.extensions.mediation.impl.View;

namespace BravoNor.Store
{
    public class StoreButtonView : View
    {
        public readonly Signal OnButtonTappedSignal = new Signal();
        public StoreTab LandingPage = StoreTab.Default;
        public GameObject NotificationBadge;
        public TextMeshProUGUI NotificationCount;
        public GameObject ExpiringOfferBanner;
        public TextMeshProUGUI ExpiringOfferBannerText;
        /// <summary>
        /// These are the categories whose aggregated counts drive this button's badge; the mediator
        /// sums only these.
        /// </summary>
        public List<StoreButtonViewBadgeCountCategory> BadgeCounterCategories = new List<StoreButtonViewBadgeCountCategory>();

        private bool InteractionDisabled;

        private FormattedCountDownTextUpdaterView FormattedCountDownTextUpdaterView;

        protected override void Awake()
        {
            if (ExpiringOfferBanner != null)
            {
                ExpiringOfferBanner.SetActive(false);
            }

            base.Awake();
        }


        public void OnButtonTapped()
        {
            if (InteractionDisabled)
            {
                return;
            }
            OnButtonTappedSignal.Dispatch();
        }

        /// <summary>
        /// A count of zero or less hides the badge. The text is updated only when the badge is
        /// shown, so a hidden badge keeps its last number.
        /// </summary>
        public void SetNotificationBadgeCount(int count)
        {
            if (count <= 0)
            {
                NotificationBadge.SetActive(false);
            }
            else
            {
                NotificationBadge.SetActive(true);
                NotificationCount.text = count.ToString();
            }
        }

        public void SetExpiringOfferBanner(DateTime expiration)
        {
            if (null == ExpiringOfferBannerText || null == ExpiringOfferBannerText.gameObject)
            {
                return;
            }

            // The first call adds the countdown component to the banner text object. Later calls
            // remove the old completion listener and signal the end change before the new
            // expiration is set, so DisableExpiringOfferBanner stays registered only once.
            if (FormattedCountDownTextUpdaterView == null)
            {
                FormattedCountDownTextUpdaterView = ExpiringOfferBannerText.gameObject.AddComponent<FormattedCountDownTextUpdaterView>();
                FormattedCountDownTextUpdaterView.FormatPatternKey = "STORE_OFFER_EXPIRATION";
                FormattedCountDownTextUpdaterView.SettableText = new TextMeshProUguiSettableText(ExpiringOfferBannerText);
            }
            else
            {
                FormattedCountDownTextUpdaterView.CountDownCompleteSignal.RemoveListener(DisableExpiringOfferBanner);
                FormattedCountDownTextUpdaterView.EndOfCountDownChangedSignal.Dispatch();
            }

            FormattedCountDownTextUpdaterView.EndOfCountDown = expiration;
            FormattedCountDownTextUpdaterView.CountDownCompleteSignal.AddListener(DisableExpiringOfferBanner);

            // The banner is activated only after the countdown is configured, so it never shows
            // with an unset end time.
            ExpiringOfferBanner.SetActive(true);
        }

        public void SetInteractionDisabled(bool disable)
        {
            InteractionDisabled = disable;
        }

        public void DisableExpiringOfferBanner()
        {
            if (ExpiringOfferBanner != null)
            {
                ExpiringOfferBanner.SetActive(false);
            }
        }
    }
}
