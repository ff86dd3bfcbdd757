/*
 * Serializable pairing of a hero ID with its superpower card face sprite.
 */
using System;
using UnityEngine;

namespace BravoNor.UI
{
    [Serializable]
    public struct DeckHeaderTestHeroConfig
    {
        public string HeroId;
        public Sprite SuperpowerCardFace;
    }
}
