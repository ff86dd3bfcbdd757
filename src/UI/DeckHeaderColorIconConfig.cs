/*
 * Serializable pairing of a CardColor with its icon sprite and background sprite, used for deck
 * headers.
 */
using System;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.UI
{
    [Serializable]
    public struct DeckHeaderColorIconConfig
    {
        public CardColor Color;
        public Sprite Icon;
        public Sprite BackgroundIcon;
    }
}
