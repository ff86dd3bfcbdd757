/*
 * A deck stored as a Unity asset, which ToDeckData turns into the DeckData the rest of the code
 * works with.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Core.DeckEditor
{
    /// <summary>
    /// A deck saved as an asset.
    /// </summary>
    public class DeckAsset : ScriptableObject
    {
        public string DeckName;
        public List<int> MainDeckCardIds = new List<int>();
        public List<int> SuperpowerOverrideCardIds = new List<int>();

        public DeckData ToDeckData()
        {
            // Card ids are appended to the new deck's own lists, so editing the returned deck
            // leaves the asset's lists unchanged.
            var deck = new DeckData { DeckName = DeckName };
            deck.MainDeckCardIds.AddRange(MainDeckCardIds);
            deck.SuperpowerOverrideCardIds.AddRange(SuperpowerOverrideCardIds);
            return deck;
        }
    }
}
