/*
 * Holds one set of post-game rewards: currency amounts, booster packs, a silver cap flag and an
 * optional single card, with helpers that report which kinds are present.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine.Data;

namespace BravoNor.GameOver
{
    public class Rewards
    {
        public int Silver;
        public int Gems;
        public int Sparks;
        public List<UnopenedBoosterPack> Packs = new List<UnopenedBoosterPack>();
        public bool MaxSilverAcquired;
        /// <summary>
        /// A value of -1 means no single card; HasSingleCard tests against it.
        /// </summary>
        public int CardId = -1;

        public Rewards()
        {
        }

        /// <summary>
        /// Sparks and the single card are not counted, so a reward with only sparks or a card
        /// reports false.
        /// </summary>
        public bool HasRewards()
        {
            return Silver > 0 || Packs.Count > 0 || Gems > 0;
        }

        public override string ToString()
        {
            return string.Format("Silver: {0}, Packs: [{1}]", Silver, string.Join(", ", Packs.Select(pack => pack.ToString()).ToArray()));
        }

        public bool HasSilver()
        {
            return Silver > 0;
        }

        public bool HasPacks()
        {
            return Packs.Count > 0;
        }

        public bool HasGems()
        {
            return Gems > 0;
        }

        public bool HasSingleCard()
        {
            return CardId != -1;
        }
    }
}
