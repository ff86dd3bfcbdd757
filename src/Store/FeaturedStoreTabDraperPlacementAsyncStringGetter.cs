/*
 * Supplies the featured-offers store placement name to the multiple-ads Draper placement getter.
 */
using BravoNor.Draper;

namespace BravoNor.Store
{
	public class FeaturedStoreTabDraperPlacementAsyncStringGetter : DraperPlacementMultipleAdsAsyncStringGetter
	{
		public override string GetPlacementName()
		{
			return DraperPlacementNames.FeaturedOffersStore;
		}
	}
}
