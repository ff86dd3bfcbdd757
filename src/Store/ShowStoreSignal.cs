/*
 * Declares the store's signals: showing the store or a tab, requesting and delivering offers,
 * reporting that offers are unavailable, buy clicks by SKU id, toggling scrolling, tutorial-seen
 * events and badge-count changes.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Store
{
    public class ShowStoreSignal : Signal<StoreTab> { }
    public class ShowStoreTabSignal : Signal<StoreTab> { }
    public class RequestStoreContentSignal : Signal { }
    /// <summary>
    /// Carries the parsed StoreOffers; StoreTutorialViewMediator listens to it to position the
    /// tutorial.
    /// </summary>
    public class OnOffersLoadedSignal : Signal<StoreOffers> { }
    public class OnOffersNotAvailableSignal : Signal { }
    public class BuyButtonClickedForSkuSignal : Signal<string> { }
    public class ChangeStoreScrollabilitySignal : Signal<bool> { }
    public class LandingScreenStoreTutorialSeenSignal : Signal { }
    public class StoreTutorialSeenSignal : Signal { }
    public class StoreButtonViewBadgeCountChangedSignal : Signal { }
}
