/*
 * Adds one to the plant or zombie session win counter in local data, unless PvEProgressTracker
 * already shows two or more wins for the current progression node. Local data is persisted even
 * when no counter changed.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.LocalDataStore;
using BravoNor.Progression;
using BravoNor.Core.Utilities;

namespace BravoNor.Draper
{
	public class UpdateWinsSinceSessionStartDraperCommand : HeroesCommand
	{
		[Inject]
		public GameConfig GameConfig { private get; set; }

		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		[Inject]
		public PvEProgressTracker PvEProgressTracker { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		public override void Execute()
		{
			Engine.Data.LocalData localData = LocalDataProvider.GetLocalData();

			if (!HasBeatenTheCurrentNodeBefore())
			{
				if (DidPlayAsPlants)
				{
					localData.PlantWinsSinceSessionStart++;
				}
				else
				{
					localData.ZombieWinsSinceSessionStart++;
				}
			}

			LocalDataProvider.PersistLocalData();
		}

		private bool DidPlayAsPlants
		{
			get { return GameModel.IsLocalPlayerPlants(); }
		}

		private bool HasBeatenTheCurrentNodeBefore()
		{
			ProgressionNode node = GameConfig.ProgressionNode;

			int previousBeatCount = PvEProgressTracker.GetWins(node.ProgressionId, node.NodeIndex);

			// Compared against 2, so a count of 0 or 1 still adds a session win and a count of 2
			// or more does not.
			return (previousBeatCount >= 2);
		}
	}
}
