// Part of the game server stand-in: the multiplayer server's matchmaking and game joining. A player is matched with a stand-in opponent of the other faction (a challenge: with the known persona challenged), found on the ticket's first poll.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Matchmaking
    {
        private const string SEARCHING = "Searching";
        private const string MATCHED = "Matched";
        private const string CANCELLED = "Cancelled";

        /// <summary>
        /// The opponent's hero and deck for each faction it plays, from the client's data assets.
        /// </summary>
        private static readonly Dictionary<string, string[]> OpponentLoadouts = new Dictionary<string, string[]>
        {
            ["Plants"] = new[] { "Penelopea", "FTUE_Penelopea" },
            ["Zombies"] = new[] { "CptBrainz", "AI_CptBrainz" }
        };

        private readonly Dictionary<string, JObject> Tickets = new Dictionary<string, JObject>();
        private readonly HashSet<string> JoinedGames = new HashSet<string>();
        private readonly Personas Personas;
        private int NextTicket;

        public Matchmaking(Personas personas)
        {
            Personas = personas;
        }

        public JToken Find(JObject request, bool challenge)
        {
            string opponentId = challenge ? (string)request["OpponentPlayerId"] : "MatchmakingOpponent";
            PlayerData opponent = Personas.Find(opponentId);
            if (challenge && opponent == null)
            {
                throw new ServerError(404, "OPPONENT_NOT_FOUND", "No persona " + opponentId);
            }
            JToken playerFaction = request["PlayerSelectionData"]?["Faction"];
            // The client's FactionType: a name, or its number (Plants 1, Zombies 2).
            bool playsZombies = playerFaction != null && (playerFaction.Type == JTokenType.Integer ? (int)playerFaction == 2 : (string)playerFaction == "Zombies");
            string faction = playsZombies ? "Plants" : "Zombies";
            string ticket = "ticket-" + ++NextTicket;
            Tickets[ticket] = new JObject
            {
                ["Ticket"] = ticket,
                ["Status"] = SEARCHING,
                ["OpponentPlayerId"] = opponentId,
                ["OpponentSelectionData"] = new JObject
                {
                    ["PlayerId"] = opponentId,
                    ["PlayerName"] = opponent == null ? opponentId : opponent.DisplayName,
                    ["Faction"] = faction,
                    ["HeroId"] = OpponentLoadouts[faction][0],
                    ["DeckId"] = OpponentLoadouts[faction][1]
                }
            };
            return Answer(ticket);
        }

        /// <summary>
        /// A searching ticket is matched when it is polled.
        /// </summary>
        public JToken Poll(string ticket)
        {
            JObject held = Get(ticket);
            if ((string)held["Status"] == SEARCHING)
            {
                held["Status"] = MATCHED;
            }
            return Answer(ticket);
        }

        public JToken Cancel(string ticket)
        {
            Get(ticket)["Status"] = CANCELLED;
            return new JObject();
        }

        public JToken Join(string ticket)
        {
            if ((string)Get(ticket)["Status"] != MATCHED)
            {
                throw new ServerError(409, "NOT_MATCHED", "Ticket " + ticket + " has no match to join");
            }
            JoinedGames.Add(ticket);
            return GameStatus(ticket);
        }

        /// <summary>
        /// The stand-in opponent is always in the game, so a joined game is ready.
        /// </summary>
        public JToken GameStatus(string ticket)
        {
            Get(ticket);
            return new JObject { ["Status"] = JoinedGames.Contains(ticket) ? "Ready" : "Waiting" };
        }

        private JObject Get(string ticket)
        {
            if (!Tickets.TryGetValue(ticket, out JObject held))
            {
                throw new ServerError(404, "NOT_FOUND", "No ticket " + ticket);
            }
            if ((string)held["Status"] == CANCELLED)
            {
                throw new ServerError(410, "TICKET_CANCELLED", "Ticket " + ticket + " was cancelled");
            }
            return held;
        }

        private JToken Answer(string ticket)
        {
            JObject held = Tickets[ticket];
            return (string)held["Status"] == MATCHED ? held.DeepClone() : new JObject { ["Ticket"] = ticket, ["Status"] = held["Status"] };
        }
    }
}
