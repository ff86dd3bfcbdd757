using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.CardFaceSprites
{
    /// <summary>
    /// The in-hand sprites of the cards of one color, by card id. A card without a sprite of its
    /// own gets none.
    /// </summary>
    public class CardFaceSpriteHolder : ScriptableObject
    {
        public List<int> CardIds = new List<int>();
        public List<Sprite> Sprites = new List<Sprite>();

        public Sprite GetSprite(int cardId)
        {
            int index = CardIds.IndexOf(cardId);
            return index >= 0 && index < Sprites.Count ? Sprites[index] : null;
        }
    }
}
