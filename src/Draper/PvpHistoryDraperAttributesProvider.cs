/*
 * Builds a string dictionary of PvP history attributes, all read from the user's TotalPvpGames tag
 * value. Each entry is a bool or int turned into text with ToString, so the flag comes out as
 * "True" or "False".
 */
using System.Collections.Generic;

using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Draper {
    public class PvpHistoryDraperAttributesProvider : DraperAttributesProviderInterface {
        [Inject]
        public UserService UserService { private get; set; }

	    public virtual Dictionary<string,string> GetAttributes() {
            var dictionary = new Dictionary<string, string>();
            dictionary.Add("PvPPlayer", GetHasUserPlayedPvpBefore().ToString());
            dictionary.Add("TotPvPPlayed", GetTotalPvpGamesPlayed().ToString());
            dictionary.Add("TotPvPCasual", GetTotalCasualPvpGamesPlayed().ToString());
            return dictionary;
        }

        private bool GetHasUserPlayedPvpBefore() {
            // True only when the tag value is above zero, so a count of zero reports False.
            return UserService.GetTagValue(UserTag.TotalPvpGames) > 0;
        }

        private int GetTotalPvpGamesPlayed() {
            return UserService.GetTagValue(UserTag.TotalPvpGames);
        }

        private int GetTotalCasualPvpGamesPlayed() {
            return UserService.GetTagValue(UserTag.TotalPvpGames);
        }
    }
}
