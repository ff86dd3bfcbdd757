/*
 * Placement name strings used in Draper requests. The last two are const, so unlike the static
 * readonly fields they can appear in attributes or switch cases.
 */
namespace BravoNor.Draper
{
    public class DraperPlacementNames
    {
        public static readonly string PersistentStore = "persistentStore";
        public static readonly string FeaturedOffersStore = "featuredOffers";
        public static readonly string SessionStartInterstitial = "sessionStartInterstitial";
        public static readonly string LandingScreenInterstitial = "OverHQsInterstitial";
        
        public const string POST_PVE_GAME_INTERSTITIAL = "postGameInterstitial";
        public const string POST_PVP_GAME_INTERSTITIAL = "GameEnd_PvP";
    }
}
