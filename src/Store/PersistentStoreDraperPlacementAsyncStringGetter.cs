/*
 * Supplies the persistent-store placement name to the single-ad Draper placement getter.
 */
using BravoNor.Draper;

namespace BravoNor.Store
{
	public class PersistentStoreDraperPlacementAsyncStringGetter : DraperPlacementSingleAdAsyncStringGetter
	{
		public override string GetPlacementName()
		{
			return DraperPlacementNames.PersistentStore;
		}
	}
}
