using System.Collections.Generic;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// A deck's contents as the deck editor and the match use them: one main deck entry per copy,
    /// and superpowers that replace the hero's own when any are given.
    /// </summary>
    public class DeckData
    {
        public string DeckName;
        public List<int> MainDeckCardIds = new List<int>();
        public List<int> SuperpowerOverrideCardIds = new List<int>();
    }
}
