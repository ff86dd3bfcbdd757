/*
 * Log channel names as string constants, with GetAllChannelNames returning all 30 in declaration
 * order. Because they are const, their values are compiled into the code that uses them, so a
 * changed value reaches only code that is rebuilt.
 */
using System.Collections.Generic;

namespace BravoNor.Engine
{
    /// <summary>
    /// The names of the log channels. The empty name is the channel of messages without one.
    /// </summary>
    public static class LogChannels
    {
        /// <summary>
        /// This is the empty string, not null, and it is a real entry in GetAllChannelNames, so
        /// code that walks that list meets an empty key.
        /// </summary>
        public const string NONE = "";
        public const string AI = "AI";
        public const string ASSET_TASK = "ASSET_TASK";
        public const string AUDIO = "AUDIO";
        public const string COMMANDS = "COMMANDS";
        public const string CRAFTING = "CRAFTING";
        public const string DECKBUILDER = "DECKBUILDER";
        /// <summary>
        /// This value has a space where its constant name has an underscore. Apart from NONE, it is
        /// the only value that differs from its constant's name.
        /// </summary>
        public const string DECKBUILDER_SUPERVERBOSE = "DECKBUILDER SUPERVERBOSE";
        public const string DECK_EDITOR = "DECK_EDITOR";
        public const string DOWNLOADS = "DOWNLOADS";
        public const string DRAPER = "DRAPER";
        public const string GAME = "GAME";
        public const string ID = "ID";
        public const string INV = "INV";
        public const string LOC = "LOC";
        public const string METRICS = "METRICS";
        public const string MTX = "MTX";
        public const string NET = "NET";
        public const string NIM_EVT = "NIM_EVT";
        public const string NOTES = "NOTES";
        public const string OFFERS = "OFFERS";
        public const string PERSISTENCE = "PERSISTENCE";
        public const string PVE = "PVE";
        public const string PVP = "PVP";
        public const string QUESTS = "QUESTS";
        public const string RECS = "RECS";
        public const string RESOURCE_LOADING = "RESOURCE_LOADING";
        public const string SCREEN_LOADER = "SCREEN_LOADER";
        public const string SOCIAL = "SOCIAL";
        public const string TURN_TIMERS = "TURN_TIMERS";

        /// <summary>
        /// Returns a new list on each call, so callers may change it.
        /// </summary>
        public static List<string> GetAllChannelNames()
        {
            // Each call builds the list again from the constants. A new constant is left out
            // unless it is added here too, and the order matches the declarations above.
            return new List<string>
            {
                NONE, AI, ASSET_TASK, AUDIO, COMMANDS, CRAFTING, DECKBUILDER, DECKBUILDER_SUPERVERBOSE,
                DECK_EDITOR, DOWNLOADS, DRAPER, GAME, ID, INV, LOC, METRICS, MTX, NET, NIM_EVT, NOTES,
                OFFERS, PERSISTENCE, PVE, PVP, QUESTS, RECS, RESOURCE_LOADING, SCREEN_LOADER, SOCIAL,
                TURN_TIMERS
            };
        }
    }
}
