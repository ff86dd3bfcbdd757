/*
 * Maps the outcome of a finished match to the currency source label used for metrics.
 * GetGameCurrencySource first splits on whether the match type is PvP. PvP then splits again on
 * the casual or ranked mode held by PvpModel, and each leaf picks a Win or Loss value from the two
 * flags. A PvP mode other than casual or ranked, or a call with neither flag set, yields null.
 */
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine;

namespace BravoNor.CopernicusEvents
{
    public class EndGameGameCurrencySourceDecider : IEndGameGameCurrencySourceDecider
    {
        private readonly MatchType MatchType;
        private readonly PvpModel PvpModel;

        public EndGameGameCurrencySourceDecider(MatchType matchType, PvpModel pvpModel)
        {
            MatchType = matchType;
            PvpModel = pvpModel;
        }

        /// <summary>
        /// Win is tested before loss in every branch, so passing both flags true reports a win.
        /// Example: a ranked PvP match with wasGameWon false and wasGameLost true returns
        /// PvPRankedLoss.
        /// </summary>
        public CopernicusGameCurrencySource? GetGameCurrencySource(bool wasGameWon, bool wasGameLost)
        {
            CopernicusGameCurrencySource? currencySource;

            if (MatchType.IsPvp())
            {
                currencySource = GetPvpGameCurrencySource(wasGameWon, wasGameLost);
            }
            else
            {
                currencySource = GetPveGameCurrencySource(wasGameWon, wasGameLost);
            }

            return currencySource;
        }


        private CopernicusGameCurrencySource? GetPvpGameCurrencySource(bool wasGameWon, bool wasGameLost)
        {
            // The mode is read at call time, not at construction, so a change to PvpModel between
            // the two is reflected in the result.
            bool isCasualPvp = PvpModel.Mode == PvpMode.Casual;
            bool isRankedPvp = PvpModel.Mode == PvpMode.Ranked;

            if (isCasualPvp)
            {
                return GetCasualPvpGameCurrencySource(wasGameWon, wasGameLost);
            }
            else if (isRankedPvp)
            {
                return GetRankedPvpGameCurrencySource(wasGameWon, wasGameLost);
            }

            return null;
        }


        private CopernicusGameCurrencySource? GetCasualPvpGameCurrencySource(bool wasGameWon, bool wasGameLost)
        {
            if (wasGameWon)
            {
                return CopernicusGameCurrencySource.PvPCasualWin;
            }
            else if (wasGameLost)
            {
                return CopernicusGameCurrencySource.PvPCasualLoss;
            }

            return null;
        }


        private CopernicusGameCurrencySource? GetRankedPvpGameCurrencySource(bool wasGameWon, bool wasGameLost)
        {
            if (wasGameWon)
            {
                return CopernicusGameCurrencySource.PvPRankedWin;
            }
            else if (wasGameLost)
            {
                return CopernicusGameCurrencySource.PvPRankedLoss;
            }

            return null;
        }


        private CopernicusGameCurrencySource? GetPveGameCurrencySource(bool wasGameWon, bool wasGameLost)
        {
            if (wasGameWon)
            {
                return CopernicusGameCurrencySource.PvEWin;
            }
            else if (wasGameLost)
            {
                return CopernicusGameCurrencySource.PvELoss;
            }

            return null;
        }
    }
}
