/*
 * Zeroes the plant and zombie win counters kept for the current session in local data and then
 * persists them, so the session win attributes start again from zero.
 */
using BravoNor.Application;
using BravoNor.LocalDataStore;

namespace BravoNor.Draper
{
	public class InitializeWinsSinceSessionStartDraperCommand : HeroesCommand
	{
		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		public override void Execute()
		{
			Engine.Data.LocalData localData = LocalDataProvider.GetLocalData();
			localData.PlantWinsSinceSessionStart = 0;
			localData.ZombieWinsSinceSessionStart = 0;
			LocalDataProvider.PersistLocalData();
		}
	}
}
