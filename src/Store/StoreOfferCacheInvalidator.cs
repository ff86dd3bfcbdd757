/*
 * Clears cached store data in two places: the targeted offers service, but only if it implements
 * Invalidatable, and the StoreOffersHolder. The holder's offers then stay null until they are set
 * again.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;
using strange.extensions.command.impl;

namespace BravoNor.Store
{
    /// A command that invalidates the store offers on cache invalidation.
    public class StoreOfferCacheInvalidator : HeroesCommand
    {
        [Inject]
        public TargetedOffersService TargetedOffersService { private get; set; }

        [Inject]
        public StoreOffersHolder StoreOffersHolder { private get; set; }

        public override void Execute()
        {
            // If the service does not support Invalidatable, only the holder is cleared.
            Invalidatable invalidatableOffersService = TargetedOffersService as Invalidatable;
            if (invalidatableOffersService != null)
            {
                invalidatableOffersService.Invalidate();
            }
            // After this, GetStoreOffers returns null, and StoreTutorialModel treats that as no
            // tutorial offer.
            StoreOffersHolder.Invalidate();
        }
    }
}
