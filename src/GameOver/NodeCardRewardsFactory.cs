/*
 * Maps a node config to card ids: a list for a win, one id for a loss.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;

namespace BravoNor.GameOver
{
    public interface NodeCardRewardsFactory
    {
        List<int> CardIdsForWin(NodeConfig nodeConfig);
        int CardIdForLoss(NodeConfig nodeconfig);
    }
}
