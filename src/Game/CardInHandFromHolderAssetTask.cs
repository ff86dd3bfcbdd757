/*
 * Loads and caches a sprite holder asset, then takes the sprite for one card id from it and gives
 * it to a card shell as its in-hand sprite. AddAssetToCardShell depends on HandleAssetCached
 * having run first, since Sprite stays null until then.
 */
using BravoNor.CardFaceSprites;
using UnityEngine;

namespace BravoNor.Game {
    public class CardInHandFromHolderAssetTask : LoadAndCacheAssetTask<CardFaceSpriteHolder>, CardShellPieceProvider {
        private readonly int CardId;
        private Sprite Sprite;

        public CardInHandFromHolderAssetTask(int cardId, string path, string backupPath = null)
                : base(path, backupPath) {
            CardId = cardId;
        }

        protected override void HandleAssetCached(string path) {
            CardFaceSpriteHolder holder = (CardFaceSpriteHolder)ResourceCache.GetCachedResource(path);
            Sprite = holder.GetSprite(CardId);
        }

        public void AddAssetToCardShell(CardView cardShell) {
            cardShell.SetInHandSpriteAsset(Sprite);
        }
    }
}
