/*
 * Loads persistent store offers asynchronously and hands StoreOffers to actions passed to
 * WhenOffersAreAvailable.
 */
using System;

namespace BravoNor.Store
{
    public interface StoreOffersService
    {
        void LoadPersistentStoreOffersAsync();
        void WhenOffersAreAvailable(Action<StoreOffers> action);
    }
}
