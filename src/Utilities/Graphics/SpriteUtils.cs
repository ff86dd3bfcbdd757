using UnityEngine;

namespace BravoNor.Utilities.Graphics
{
    /// <summary>
    /// The sprite utilities.
    /// </summary>
    public static class SpriteUtils
    {
        /// <summary>
        /// Gets the center position of a sprite within its texture using UV coordinates.
        /// </summary>
        /// <returns>The sprite center in texture.</returns>
        /// <param name="sprite">Sprite.</param>
        public static Vector2 GetSpriteCenterInTexture(Sprite sprite)
        {
            float centerX, centerY;

            // The midpoint is taken in pixels. For example, a rect from 64 to 192 gives a centre
            // of 128, and in a 256 texture that is 0.5 in UV.
            centerX = (sprite.textureRect.xMin + sprite.textureRect.xMax) / 2f;
            centerY = (sprite.textureRect.yMin + sprite.textureRect.yMax) / 2f;

            // A sprite without a texture throws here. The widths are ints, but the division below
            // is float because the centre is a float.
            int textureWidth = sprite.texture.width;
            int textureHeight = sprite.texture.height;

            return new Vector2
            {
                x = centerX / textureWidth,
                y = centerY / textureHeight
            };
        }
    }
}
