using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Makes the validators that say which checks a play must pass.
    /// </summary>
    public class ValidatorFactory
    {
        /// <summary>
        /// A card forced into play needs only a free lane: not the player's turn, not to be in hand, not the sun.
        /// </summary>
        public Validator CreateForceToPlayCardValidator()
        {
            return new Validator { CheckTurn = false, CheckCardInHand = false, CheckSunCost = false };
        }
    }
}
