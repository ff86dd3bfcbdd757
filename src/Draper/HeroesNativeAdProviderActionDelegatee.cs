/*
 * Handles a native ad's action payload. An "action" value of the form type:argument with a
 * non-empty type goes to HandleCustomAction, and everything else goes to DefaultHandler. Purchase
 * and Rate signals fire only when actionNeedsHandling is true, while OpenScreen always dispatches
 * ShowScreenSignal. Rate and unknown types still end at DefaultHandler.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using LanroNix.DraperClient;

namespace BravoNor.Draper
{
    [UsedImplicitly]
    public class HeroesNativeAdProviderActionDelegatee
    {
        private const string ACTION_TYPE_SEPARATOR = ":";

        private const string ACTION_PAYLOAD_KEY = "action";

        private const string PURCHASE_ACTION_TYPE = "Purchase";

        private const string OPEN_SCREEN_ACTION_TYPE = "OpenScreen";

        private const string RATE_US_ACTION_TYPE = "Rate";

        [Inject]
        [UsedImplicitly]
        public StartOneClickPurchaseSignal StartOneClickPurchaseSignal { private get; set; }

        [Inject]
        [UsedImplicitly]
        public ShowScreenSignal ShowScreenSignal { private get; set; }

        [Inject]
        [UsedImplicitly]
        public RateUsAdClickedSignal RateUsAdClickedSignal { private get; set; }

        /// <summary>
        /// The default action handler. This is usually set to DraperNativeCanvasAdProvider.DoAction and is used to handle
        /// PAC payload actions that we don't need to deal with (such as opening urls).
        /// </summary>
        [UsedImplicitly]
        public DraperNativeCanvasAdProvider.HandleActionDelegate DefaultHandler { private get; set; }

        /// <summary>
        /// Only the first colon splits, so "Purchase:gems:10" gives type Purchase and argument
        /// "gems:10". A value starting with a colon, or a value that is not a string, falls through
        /// to DefaultHandler.
        /// </summary>
        public void HandleAction(Hashtable payload, bool actionNeedsHandling)
        {
            if (payload.Contains(ACTION_PAYLOAD_KEY))
            {
                var actionPayloadValue = payload[ACTION_PAYLOAD_KEY] as string ?? string.Empty;
                var separatorIndex = actionPayloadValue.IndexOf(ACTION_TYPE_SEPARATOR, StringComparison.InvariantCulture);

                if (separatorIndex > 0)
                {
                    var actionType = actionPayloadValue.Substring(0, separatorIndex);
                    var actionArg = actionPayloadValue.Substring(separatorIndex + 1);

                    HandleCustomAction(actionNeedsHandling, actionType, actionArg, payload);
                    return;
                }
            }

            // DefaultHandler has no Inject attribute and must be assigned before any action
            // arrives.
            DefaultHandler(payload, actionNeedsHandling);
        }

        private void HandleCustomAction(bool actionNeedsHandling, string actionType, string actionArg,
            Hashtable payload)
        {
            switch (actionType)
            {
                // Purchase and OpenScreen actions never reach DefaultHandler.
                case PURCHASE_ACTION_TYPE:
                    if (actionNeedsHandling)
                    {
                        StartOneClickPurchaseSignal.Dispatch(actionArg);
                    }
                    break;
                case OPEN_SCREEN_ACTION_TYPE:
                    ShowScreenSignal.Dispatch(actionArg);
                    break;
                case RATE_US_ACTION_TYPE:
                    if (actionNeedsHandling)
                    {
                        RateUsAdClickedSignal.Dispatch();
                    }
                    // Rewrites the caller's payload so the default handler sees only the argument;
                    // "Rate:x" becomes "x".
                    payload[ACTION_PAYLOAD_KEY] = actionArg;
                    DefaultHandler(payload, actionNeedsHandling);
                    break;
                default:
                    DefaultHandler(payload, actionNeedsHandling);
                    break;
            }
        }
    }
}
