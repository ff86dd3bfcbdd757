/*
 * Asset mapping card properties to frame sprites. Powers get a per-faction signature frame when
 * Epic, and a non-signature frame otherwise. All other cards use fighter or trick frames shared by
 * both factions and indexed by rarity, with a set-based rarity-zero flag overriding rarity. The
 * background depends only on fighter versus trick.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using UnityEngine;
using RarityValue = BravoNor.Engine.Components.RarityValue;

namespace BravoNor.Game {
    public class CardFrameViewFrameSprites : ScriptableObject {
        public Sprite FighterFrameSpriteR0;
        public Sprite FighterFrameSpriteR1;
        public Sprite FighterFrameSpriteR2;
        public Sprite FighterFrameSpriteR3;
        public Sprite FighterFrameSpriteR4;

        public Sprite TrickFrameSpriteR0;
        public Sprite TrickFrameSpriteR1;
        public Sprite TrickFrameSpriteR2;
        public Sprite TrickFrameSpriteR3;
        public Sprite TrickFrameSpriteR4;

        public Sprite PlantSignaturePowerFrameSprite;
        public Sprite PlantNonSignaturePowerFrameSprite;

        public Sprite ZombieSignaturePowerFrameSprite;
        public Sprite ZombieNonSignaturePowerFrameSprite;

        public Sprite FighterBackgroundSprite;
        public Sprite TrickBackgroundSprite;

        public Sprite GetFrameFrontSprite(CardFrameSpriteData data) {
            // Rarity zero comes from the card's set, not its rarity value, and takes precedence in
            // the fighter and trick lookups.
            bool isR0 = CardData.IsRarityZero(data.Set);
            // Any faction other than Plants takes the zombie branch.
            if (data.Faction == FactionType.Plants) {
                return GetFrameForPlant(data.Rarity, isR0, data.IsFighter, data.IsPower);
            } else {
                return GetFrameForZombie(data.Rarity, isR0, data.IsFighter, data.IsPower);
            }
        }

        public Sprite GetFrameBackgroundSprite(bool isFighter) {
            return isFighter ? FighterBackgroundSprite : TrickBackgroundSprite;
        }

        private Sprite GetFrameForPlant(
                RarityValue rarity,
                bool isR0,
                bool isFighter,
                bool isPower) {
            // Power frames ignore both isR0 and isFighter, and only Epic counts as signature.
            // Example: a Rare plant power gets PlantNonSignaturePowerFrameSprite.
            if (isPower) {
                return rarity == RarityValue.Epic
                        ? PlantSignaturePowerFrameSprite
                        : PlantNonSignaturePowerFrameSprite;
            }

            return GetCommonFactionFrame(rarity, isR0, isFighter);
        }

        private Sprite GetFrameForZombie(
                RarityValue rarity,
                bool isR0,
                bool isFighter,
                bool isPower) {
            if (isPower) {
                return rarity == RarityValue.Epic
                        ? ZombieSignaturePowerFrameSprite
                        : ZombieNonSignaturePowerFrameSprite;
            }

            return GetCommonFactionFrame(rarity, isR0, isFighter);
        }

        /// <summary>
        /// Plant and zombie non-power cards share these sprites, so faction only affects powers.
        /// </summary>
        private Sprite GetCommonFactionFrame(RarityValue rarity, bool isR0, bool isFighter) {
            return isFighter
                    ? GetFighterFrame(rarity, isR0)
                    : GetTrickFrame(rarity, isR0);
        }

        private Sprite GetTrickFrame(RarityValue rarity, bool isR0) {
            if (isR0) {
                return TrickFrameSpriteR0;
            }

            // Common to Epic map to R1 to R4, and any other rarity falls back to R1. Example: a
            // non-R0 Rare trick gets TrickFrameSpriteR3.
            switch (rarity) {
                case RarityValue.Common:
                    return TrickFrameSpriteR1;
                case RarityValue.Uncommon:
                    return TrickFrameSpriteR2;
                case RarityValue.Rare:
                    return TrickFrameSpriteR3;
                case RarityValue.Epic:
                    return TrickFrameSpriteR4;
                default:
                    return TrickFrameSpriteR1;
            }
        }

        private Sprite GetFighterFrame(RarityValue rarity, bool isR0) {
            if (isR0) {
                return FighterFrameSpriteR0;
            }

            switch (rarity) {
                case RarityValue.Common:
                    return FighterFrameSpriteR1;
                case RarityValue.Uncommon:
                    return FighterFrameSpriteR2;
                case RarityValue.Rare:
                    return FighterFrameSpriteR3;
                case RarityValue.Epic:
                    return FighterFrameSpriteR4;
                default:
                    return FighterFrameSpriteR1;
            }
        }
    }
}
