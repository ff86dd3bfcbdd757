using System;
using BravoNor.Core.Utilities;

namespace BravoNor.Progression
{
    /// <summary>
    /// The Elo rating rule: the new rating moves by K times the difference between the score (1 for
    /// a win, 0 for a loss, 0.5 for a draw) and the expected score against the opponent's rating.
    /// </summary>
    public class EloCalculator
    {
        public virtual int CalculatePlayerElo(int playerElo, int opponentElo, int kValue, MatchResult result)
        {
            double expected = 1.0 / (1.0 + Math.Pow(10.0, (opponentElo - playerElo) / 400.0));
            return playerElo + (int)Math.Round(kValue * (GetScore(result) - expected));
        }

        private static double GetScore(MatchResult result)
        {
            switch (result)
            {
                case MatchResult.Win:
                    return 1.0;
                case MatchResult.Loss:
                    return 0.0;
                default:
                    return 0.5;
            }
        }
    }
}
