using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Compares the turn count of the match with Turn; the effect itself is not looked at.
    /// </summary>
    public class TurnCountComparer : EffectComparer
    {
        private readonly TurnCountGetter TurnCountGetter;
        private readonly int Turn;
        private readonly StatComparisonOperator ComparisonOperator;

        public TurnCountComparer(TurnCountGetter turnCountGetter, int turn, StatComparisonOperator comparisonOperator)
        {
            TurnCountGetter = turnCountGetter;
            Turn = turn;
            ComparisonOperator = comparisonOperator;
        }

        public bool Matches(Effect effect)
        {
            return ComparisonOperator.Compare(TurnCountGetter.GetTurnCount(), Turn);
        }
    }
}
