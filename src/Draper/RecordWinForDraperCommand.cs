/*
 * Records a win on the streak updater the factory supplies. For non-PvP matches it also adds one
 * to the total PvE win tag for the side the local player played.
 */
using BravoNor.Application;
using BravoNor.Identity;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Common.Progression;

namespace BravoNor.Draper
{
	public class RecordWinForDraperCommand: HeroesCommand
	{
		[Inject]
		public UserService UserService { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public ConsecutiveWinLossUpdaterFactory ConsecutiveWinLossUpdaterFactory { private get; set; }

		[Inject]
		public MatchType MatchType { private get; set; }

		public override void Execute()
		{
			ConsecutiveWinLossUpdaterInterface consecutiveWinLossUpdater = this.ConsecutiveWinLossUpdaterFactory.CreateConsecutiveWinLossUpdater();
			consecutiveWinLossUpdater.RecordWin();

			// PvP wins only move the streak counters.
			if (!this.MatchType.IsPvp())
			{
				RecordTotalPvEWinsForFaction();
			}
		}

		private void RecordTotalPvEWinsForFaction()
		{
			// Any result other than plants counts as a zombie win, and Save then writes the
			// incremented tag.
			UserTag tag = DidPlayAsPlants ? UserTag.TotalPlantPvEWins : UserTag.TotalZombiePvEWins;
			UserService.Tag(tag, 1);
			UserService.Save();
		}

		private bool DidPlayAsPlants
		{
			get { return GameModel.IsLocalPlayerPlants(); }
		}
	}
}
