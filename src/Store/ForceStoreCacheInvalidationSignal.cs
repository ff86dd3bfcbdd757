/*
 * Declares a parameterless signal that StoreOffersHolder dispatches when its cached store offers
 * reach their scheduled expiry.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Store
{
    public class ForceStoreCacheInvalidationSignal : Signal {} // no args.
}
