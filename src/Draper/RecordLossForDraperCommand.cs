/*
 * Records a loss through whichever consecutive win/loss updater the factory returns, such as the
 * PvE or PvP updater, which resets the win streak and persists it.
 */
using BravoNor.Application;
using BravoNor.Common.Progression;

namespace BravoNor.Draper
{
	public class RecordLossForDraperCommand: HeroesCommand
	{
		[Inject]
		public ConsecutiveWinLossUpdaterFactory ConsecutiveWinLossUpdaterFactory { private get; set; }

		public override void Execute()
		{
			ConsecutiveWinLossUpdaterInterface consecutiveWinLossUpdater = this.ConsecutiveWinLossUpdaterFactory.CreateConsecutiveWinLossUpdater();
			consecutiveWinLossUpdater.RecordLoss();
		}
	}
}
