/*
 * Swaps a card's front and back on-board base sprites to match the terrain of its lane. The sprite
 * pairs come from a CardFrameOnBoardSprites asset. Either renderer may be null, because the owning
 * component passes null when its base GameObjects are unset, and then nothing is changed.
 */
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game {
    public class CardFrameOnBoardSpriteView {
        private readonly CardFrameOnBoardSprites OnBoardSprites;
        private readonly SpriteRenderer BaseFrontSpriteRenderer;
        private readonly SpriteRenderer BaseBackSpriteRenderer;

        public CardFrameOnBoardSpriteView(
                CardFrameOnBoardSprites onboardSprites,
                SpriteRenderer frontRenderer,
                SpriteRenderer backRenderer) {
            OnBoardSprites = onboardSprites;
            BaseFrontSpriteRenderer = frontRenderer;
            BaseBackSpriteRenderer = backRenderer;
        }

        public void SetGroundSprite(LaneType laneType) {
            // Both renderers must exist, and if one is missing both are skipped, so a front and
            // back from different terrains are never mixed.
            if (BaseBackSpriteRenderer == null || BaseFrontSpriteRenderer == null) {
                return;
            }

            switch (laneType) {
                case LaneType.Highground:
                    BaseBackSpriteRenderer.sprite = OnBoardSprites.HighgroundBaseBackSprite;
                    BaseFrontSpriteRenderer.sprite = OnBoardSprites.HighgroundBaseFrontSprite;
                    break;
                case LaneType.Water:
                    BaseBackSpriteRenderer.sprite = OnBoardSprites.WaterBaseBackSprite;
                    BaseFrontSpriteRenderer.sprite = OnBoardSprites.WaterBaseFrontSprite;
                    break;
                // Every lane type other than Highground and Water falls back to the grass pair.
                default:
                    BaseBackSpriteRenderer.sprite = OnBoardSprites.GrassBaseBackSprite;
                    BaseFrontSpriteRenderer.sprite = OnBoardSprites.GrassBaseFrontSprite;
                    break;
            }
        }
    }
}
