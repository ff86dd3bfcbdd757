/*
 * Keeps the PvP consecutive win and loss streaks in local data. A win extends the win streak and
 * clears the loss streak, a loss does the reverse, and each update is persisted straight away.
 */
using BravoNor.Common.Progression;
using BravoNor.LocalDataStore;

namespace BravoNor.Draper
{
	public class PvpWinLossUpdater: ConsecutiveWinLossUpdaterInterface
	{
		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		public void RecordWin()
		{
			RecordConsecutivePvpWinsAndLosses(true);
		}

		public void RecordLoss()
		{
			RecordConsecutivePvpWinsAndLosses(false);
		}

		private void RecordConsecutivePvpWinsAndLosses(bool didWin)
		{
			LocalDataProvider.GetLocalData().ConsecutivePvpWins = didWin ? (LocalDataProvider.GetLocalData().ConsecutivePvpWins + 1) : 0;
			LocalDataProvider.GetLocalData().ConsecutivePvpLosses = didWin ? 0 : (LocalDataProvider.GetLocalData().ConsecutivePvpLosses + 1);
			LocalDataProvider.PersistLocalData();
		}
	}
}
