/*
 * Fetches targeted offers through a callback, as a bool plus offer lists keyed by string.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Store
{
    public interface TargetedOffersService
    {
        void GetOffers(Action<bool, IDictionary<string, IList<Offer>>> onCompletion);
    }
}
