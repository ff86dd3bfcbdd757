/*
 * Builds a new DraperAttributesAggregator on each CreateAggregator call and registers the eight
 * injected attribute providers in a fixed order. The provider objects are shared between
 * aggregators; only the aggregator itself is new.
 */
namespace BravoNor.Draper
{
    /// <summary>
    /// Makes an aggregator over every ad-targeting attribute provider.
    /// </summary>
    public class DraperAttributesAggregatorFactory : DraperAttributesAggregatorFactoryInterface
    {
        [Inject]
        public StaticDraperAttributesProvider StaticDraperAttributesProvider { private get; set; }

        [Inject]
        public TeamInfoDraperAttributesProvider TeamInfoDraperAttributesProvider { private get; set; }

        [Inject]
        public PurchaseInfoDraperAttributesProvider PurchaseInfoDraperAttributesProvider { private get; set; }

        [Inject]
        public PlayerProgressDraperAttributesProvider PlayerProgressDraperAttributesProvider { private get; set; }

        [Inject]
        public PvpHistoryDraperAttributesProvider PvpHistoryDraperAttributesProvider { private get; set; }

        [Inject]
        public StorePromoDraperAttributesProvider StorePromoDraperAttributesProvider { private get; set; }

        [Inject]
        public TotalHeroUsagesDraperAttributesProvider TotalHeroUsagesDraperAttributesProvider { private get; set; }

        [Inject]
        public HeroQuestProgressDraperAttributesProvider HeroQuestProgressDraperAttributesProvider { private get; set; }

        public DraperAttributesAggregatorInterface CreateAggregator()
        {
            // A fresh aggregator each time means providers are never added twice to the same list.
            var aggregator = new DraperAttributesAggregator();
            // Order matters because the aggregator lets a later provider overwrite an earlier
            // one's value for the same attribute name. So StaticDraperAttributesProvider loses any
            // clash, and HeroQuestProgressDraperAttributesProvider wins every clash. Reordering
            // these lines changes which value is reported.
            aggregator.AddProvider(StaticDraperAttributesProvider);
            aggregator.AddProvider(TeamInfoDraperAttributesProvider);
            aggregator.AddProvider(PurchaseInfoDraperAttributesProvider);
            aggregator.AddProvider(PlayerProgressDraperAttributesProvider);
            aggregator.AddProvider(PvpHistoryDraperAttributesProvider);
            aggregator.AddProvider(StorePromoDraperAttributesProvider);
            aggregator.AddProvider(TotalHeroUsagesDraperAttributesProvider);
            aggregator.AddProvider(HeroQuestProgressDraperAttributesProvider);
            return aggregator;
        }
    }
}
