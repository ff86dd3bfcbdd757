/*
 * Keeps the PvE consecutive win and loss streaks in local data. A win extends the win streak and
 * clears the loss streak, a loss does the reverse, and each update is persisted straight away.
 */
using BravoNor.Common.Progression;
using BravoNor.LocalDataStore;

namespace BravoNor.Draper
{
	public class PveWinLossUpdater: ConsecutiveWinLossUpdaterInterface
	{
		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		public void RecordWin()
		{
			RecordConsecutivePveWinsAndLosses(true);
		}

		public void RecordLoss()
		{
			RecordConsecutivePveWinsAndLosses(false);
		}

		private void RecordConsecutivePveWinsAndLosses(bool didWin)
		{
			LocalDataProvider.GetLocalData().ConsecutivePveWins = didWin ? (LocalDataProvider.GetLocalData().ConsecutivePveWins + 1) : 0;
			LocalDataProvider.GetLocalData().ConsecutivePveLosses = didWin ? 0 : (LocalDataProvider.GetLocalData().ConsecutivePveLosses + 1);
			LocalDataProvider.PersistLocalData();
		}
	}
}
