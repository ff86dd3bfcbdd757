/*
 * Marks in local data that the player clicked the rate-us ad and persists it. The flag is reported
 * as the Rated attribute.
 */
using BravoNor.Application;
using BravoNor.LocalDataStore;

namespace BravoNor.Draper
{
	public class RateUsAdClickedCommand: HeroesCommand
	{
		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		public override void Execute()
		{
			LocalDataProvider.GetLocalData().ClickedOnRateUsDraperAd = true;
			LocalDataProvider.PersistLocalData();
		}
	}
}
