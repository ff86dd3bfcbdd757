/*
 * Serializable data with two lists, card IDs and sprites, plus one FactionType.
 */
using BravoNor.Engine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI
{
    [Serializable]
    public struct SuperpowerStackViewData
    {
        public List<int> CardIds;
        public List<Sprite> Sprites;
        public FactionType Faction;
    }
}
