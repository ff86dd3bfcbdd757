/*
 * Keys that tell the persistent-store and featured-offers data source injections apart.
 */
namespace BravoNor.Store
{
    public enum JsonTargetedOffersServiceNamedInjection
    {
        PersistentStoreDatasource,
        FeaturedOffersDatasource
    }
}
