/*
 * Holds a maximum quest count and a string-to-string game state map.
 */
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public class GetActiveQuestsData
    {
        public int maxQuests;
        public Dictionary<string, string> gameState;
    }
}
