/*
 * Set-up result: the player's entry first, then the opponent's.
 */
using System.Collections.Generic;

namespace BravoNor.Core.Services
{
    public class GameInitializationData
    {
        public List<PlayerIdData> PlayerIds = new List<PlayerIdData>();
    }
}
