/*
 * Sync sends the persona ids to the server. On success the answer is parsed and merged into a
 * cache keyed by persona id, and the completion signal tells listeners to read it again. GetRank
 * and GetProfileData only read this cache; they never start a fetch.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.PVP;

namespace BravoNor.Social
{
    /// <summary>
    /// Keeps the last ranks the server reported for friends; a friend it has none for is unranked
    /// (rank 0).
    /// </summary>
    public class FriendsRankService : IFriendsRankService
    {
        /// <summary>
        /// Entries are overwritten but never removed, so a friend who is missing from a later
        /// answer keeps their earlier rank.
        /// </summary>
        private readonly Dictionary<string, FriendRankData> Ranks = new Dictionary<string, FriendRankData>();

        [Inject] public IFriendRankDataDtoConverter DtoConverter { private get; set; }

        [Inject] public IFriendRankDataConverter Converter { private get; set; }

        [Inject] public FriendRankJsonDataService JsonDataService { private get; set; }

        [Inject] public OnUpdateFriendsRankListCompleteSignal OnUpdateFriendsRankListCompleteSignal { private get; set; }

        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        public void Sync(List<string> personaIds)
        {
            // On failure only a warning is logged; the cache stays as it was and no completion
            // signal is sent.
            JsonDataService.FetchRanks(DtoConverter.ConvertToDataDto(ChannelLogger, personaIds), HandleRanks,
                error => ChannelLogger.LogWarning("SOCIAL", "Friend ranks not updated: " + error));
        }

        private void HandleRanks(string json)
        {
            List<FriendRankData> ranks;
            try
            {
                // A parse failure logs an error and returns before anything is merged or
                // dispatched.
                ranks = Converter.Convert(json);
            }
            catch (Exception e)
            {
                ChannelLogger.LogError("SOCIAL", "Unreadable friend ranks: " + e.Message);
                return;
            }
            foreach (FriendRankData rank in ranks)
            {
                // When one answer has two entries with the same persona id, the later entry wins.
                Ranks[rank.PersonaId] = rank;
            }
            OnUpdateFriendsRankListCompleteSignal.Dispatch();
        }

        public int GetRank(string personId)
        {
            FriendRankData rank;
            // A null id returns 0 without reaching the dictionary, which does not accept null
            // keys.
            return personId != null && Ranks.TryGetValue(personId, out rank) ? rank.Rank : 0;
        }

        public PvpRankProfileData GetProfileData(string personaId)
        {
            FriendRankData rank;
            if (personaId == null || !Ranks.TryGetValue(personaId, out rank))
            {
                // An unknown or null id gets a default profile object rather than null.
                return new PvpRankProfileData();
            }
            return new PvpRankProfileData { CurrentRank = rank.Rank, CurrentStars = rank.Stars, StreakStars = rank.StreakStars };
        }
    }
}
