/*
 * Maps a finished match's result and the current PvP mode to the executable that updates PvP data.
 * Ranked wins and losses get the ranked updaters. Wins in any other mode get the unranked win
 * updater. Any other combination gets a new NullExecutable, so callers can always call Execute on
 * what comes back.
 */
using strange.extensions.injector.api;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.PVP
{
    public class PvpResultUpdaterDecider
    {
        [Inject]
        public RankedWinPvpDataUpdater RankedWinUpdater { private get; set; }

        [Inject]
        public UnrankedWinPvpDataUpdater UnrankedWinUpdater { private get; set; }

        [Inject]
        public RankedLossPvpDataUpdater RankedLossUpdater { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        public virtual IExecutable Decide(MatchResult result)
        {
            // Results other than Loss and Win reach the default branch and update nothing.
            switch (result)
            {
                case MatchResult.Loss:
                    return DecideForLoss();
                case MatchResult.Win:
                    return DecideForWin();
                default:
                    return new NullExecutable();
            }
        }

        private IExecutable DecideForLoss()
        {
            PvpMode mode = PvpModel.Mode;
            switch (mode)
            {
                case PvpMode.Ranked:
                    // Returns the injected instance itself, so every ranked loss reuses the same
                    // updater object.
                    return RankedLossUpdater;
                default:
                    return new NullExecutable();
            }
        }

        private IExecutable DecideForWin()
        {
            PvpMode mode = PvpModel.Mode;
            switch (mode)
            {
                case PvpMode.Ranked:
                    return RankedWinUpdater;
                default:
                    return UnrankedWinUpdater;
            }
        }
    }
}
