// Part of the game server stand-in: each persona's data apart, the known players (Resources/Social/Players.json) and the players who signed in, and the summaries it gives of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// A request's persona is named by its auth token, after its last ':' (the editor's token is
    /// "EditorUseOnly:{identity}"). The first persona that signs in and is not a known player gets
    /// the data the server started with (Server.Player); each later one gets new data.
    /// </summary>
    public class Personas
    {
        private readonly Dictionary<string, PlayerData> ById = new Dictionary<string, PlayerData>();
        private readonly string AssetsPath;
        private PlayerData Unclaimed;

        public Personas(string assetsPath, PlayerData first)
        {
            AssetsPath = assetsPath;
            Unclaimed = first;
            string file = Path.Combine(assetsPath ?? string.Empty, "Resources", "Social", "Players.json");
            foreach (JObject player in File.Exists(file) ? JArray.Parse(File.ReadAllText(file)).OfType<JObject>() : new JObject[0])
            {
                PlayerData data = new PlayerData(assetsPath) { DisplayName = (string)player["DisplayName"], LastPlayed = (long?)player["LastPlayed"] ?? 0 };
                data.SyncInventory(player["Inventory"] as JObject ?? new JObject(), null);
                data.SyncPvp(player["Pvp"] as JObject ?? new JObject());
                ById[(string)player["PersonaId"]] = data;
            }
        }

        public PlayerData Find(string personaId)
        {
            PlayerData data;
            return personaId != null && ById.TryGetValue(personaId, out data) ? data : null;
        }

        /// <summary>
        /// The token's persona's data, which it last played now.
        /// </summary>
        public PlayerData SignIn(string token)
        {
            string personaId = token.Substring(token.LastIndexOf(':') + 1);
            PlayerData data = Find(personaId);
            if (data == null)
            {
                data = Unclaimed ?? new PlayerData(AssetsPath);
                Unclaimed = null;
                ById[personaId] = data;
            }
            data.LastPlayed = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return data;
        }

        /// <summary>
        /// For an identity conflict: when each persona asked for last played and how many cards it
        /// holds (copies); zeros for a persona the server does not know.
        /// </summary>
        public JToken LookUp(JObject request)
        {
            JArray found = new JArray();
            foreach (JObject entry in (request.GetValue("DataSet", StringComparison.OrdinalIgnoreCase) as JArray ?? new JArray()).OfType<JObject>())
            {
                string personaId = (string)entry.GetValue("PersonaID", StringComparison.OrdinalIgnoreCase);
                PlayerData data = Find(personaId);
                found.Add(new JObject
                {
                    ["Index"] = entry.GetValue("Index", StringComparison.OrdinalIgnoreCase) ?? 0, ["PersonaID"] = personaId,
                    ["LastPlayed"] = data == null ? 0 : data.LastPlayed,
                    ["CardsCollected"] = data == null ? 0 : ((JObject)data.Inventory["cards"]).Properties().Sum(card => (int)card.Value)
                });
            }
            return new JObject { ["DataSet"] = found };
        }

        /// <summary>
        /// The PvP standing of each known persona asked for.
        /// </summary>
        public JToken GetFriendRanks(JObject request)
        {
            JArray ranks = new JArray();
            foreach (string personaId in (request.GetValue("PersonaIds", StringComparison.OrdinalIgnoreCase) as JArray ?? new JArray()).Select(id => (string)id))
            {
                PlayerData data = Find(personaId);
                if (data != null)
                {
                    ranks.Add(new JObject { ["PersonaId"] = personaId, ["Rank"] = data.Pvp["Rank"], ["Stars"] = data.Pvp["Stars"], ["StreakStars"] = data.Pvp["StreakStars"] });
                }
            }
            return new JObject { ["Ranks"] = ranks };
        }
    }
}
