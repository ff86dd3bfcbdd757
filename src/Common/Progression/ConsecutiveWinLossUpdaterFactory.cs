using BravoNor.Draper;
using BravoNor.LocalDataStore;

namespace BravoNor.Common.Progression
{
    /// <summary>
    /// Gives the streak updater for the match just played: the PvP streaks for a PvP match, the
    /// PvE streaks otherwise.
    /// </summary>
    public class ConsecutiveWinLossUpdaterFactory
    {
        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public ConsecutiveWinLossUpdaterInterface CreateConsecutiveWinLossUpdater()
        {
            if (MatchType.IsPvp())
            {
                return new PvpWinLossUpdater { LocalDataProvider = LocalDataProvider };
            }
            return new PveWinLossUpdater { LocalDataProvider = LocalDataProvider };
        }
    }
}
