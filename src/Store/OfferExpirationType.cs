/*
 * Offer expiry modes: none, counted from user install, or fixed time.
 */
namespace BravoNor.Store
{
    public enum OfferExpirationType
    {
        None,
        FromUserInstall,
        FixedTime
    }
}
