/*
 * Asset holding the front and back base sprite pairs for water, highground and grass lanes, read
 * by CardFrameOnBoardSpriteView.
 */
using UnityEngine;

namespace BravoNor.Game {
    public class CardFrameOnBoardSprites : ScriptableObject {
        public Sprite WaterBaseFrontSprite;
        public Sprite WaterBaseBackSprite;

        public Sprite HighgroundBaseFrontSprite;
        public Sprite HighgroundBaseBackSprite;

        public Sprite GrassBaseFrontSprite;
        public Sprite GrassBaseBackSprite;
    }
}
