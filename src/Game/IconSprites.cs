/*
 * Looks up the sprite to show for a card frame icon type.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public interface IconSprites
    {
        Sprite GetSpriteByType(CardFrameIconType type);
    }
}
