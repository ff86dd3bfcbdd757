/*
 * Syncs a list of persona ids and reads a rank or PvP profile data for each id.
 */
using System.Collections.Generic;
using BravoNor.PVP;
using BravoNor.Social;

namespace BravoNor.Social
{
    public interface IFriendsRankService
    {
        void Sync(List<string> personaIds);
        int GetRank(string personId);
        PvpRankProfileData GetProfileData(string personaId);
    }
}
