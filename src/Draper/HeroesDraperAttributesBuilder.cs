/*
 * Builds Draper attributes by asking an aggregator, created by the injected factory on first use,
 * for its attributes.
 */
using JetBrains.Annotations;
using System.Collections.Generic;

namespace BravoNor.Draper
{
    [UsedImplicitly]
    public class HeroesDraperAttributesBuilder : DraperAttributesBuilderInterface {
        
        private DraperAttributesAggregatorInterface DraperAttributesAggregator;
        
        [Inject]
        public DraperAttributesAggregatorFactoryInterface DraperAttributesAggregatorFactory { private get; set; }

        public virtual Dictionary<string, string> BuildCurrentAttributes() {
            return GetDynamicAttributesAggregator().GetAttributes();
        }
        
        /// <summary>
        /// Creates the aggregator on the first call and reuses it afterwards, so the factory must
        /// be injected before BuildCurrentAttributes first runs.
        /// </summary>
        private DraperAttributesAggregatorInterface GetDynamicAttributesAggregator()
        {
            if (DraperAttributesAggregator == null)
            {
                DraperAttributesAggregator = DraperAttributesAggregatorFactory.CreateAggregator();
            }
            return DraperAttributesAggregator;
        }
    }
}
