/*
 * Tracks which special abilities currently apply to a card's attack and health icons, and picks
 * one sprite for each. Every add, remove or clear edits a per-stat list of ability types. It then
 * passes the whole list to the matching icon decider for a CardFrameIconType, and asks IconSprites
 * for that sprite. The triggered icon keeps a remembered on/off flag apart from its visibility, so
 * callers can hide it for a while and later restore it with RefreshTriggeredIcon.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game {
    public class CardFrameIconView {
        private readonly SpriteSetter AttackSpriteRenderer;
        private readonly SpriteSetter HealthSpriteRenderer;
        private readonly GameObject TriggeredSprite;
        private readonly IconSprites IconSprites;

        /// <summary>
        /// The wanted state of the triggered icon. SetTriggeredIconVisible alone leaves it
        /// unchanged, which lets RefreshTriggeredIcon restore the icon after a temporary hide.
        /// </summary>
        private bool IsTriggeredIconEnabled;
        /// <summary>
        /// Ability types shown on the attack icon. AddAttackSprite keeps each type at most once, so
        /// a single List.Remove in RemoveAttackSprite is enough to drop a type.
        /// </summary>
        private readonly List<SpecialAbilityType> AttackSpritesEnabled = new List<SpecialAbilityType>();
        private readonly List<SpecialAbilityType> HealthSpritesEnabled = new List<SpecialAbilityType>();

        public CardFrameIconView(
                SpriteSetter attackSprite,
                SpriteSetter healthSprite,
                GameObject triggeredSprite,
                IconSprites iconSprites) {
            AttackSpriteRenderer = attackSprite;
            HealthSpriteRenderer = healthSprite;
            TriggeredSprite = triggeredSprite;
            IconSprites = iconSprites;
        }

        public void SetTriggeredIconActive(bool isActive) {
            IsTriggeredIconEnabled = isActive;
            SetTriggeredIconVisible(isActive);
        }

        public void RefreshTriggeredIcon() {
            SetTriggeredIconVisible(IsTriggeredIconEnabled);
        }

        /// <summary>
        /// Only toggles the GameObject's active flag and does not touch IsTriggeredIconEnabled. A
        /// null TriggeredSprite makes this a no-op.
        /// </summary>
        public void SetTriggeredIconVisible(bool isActive) {
            if (TriggeredSprite != null) {
                TriggeredSprite.SetActive(isActive);
            }
        }

        /// <summary>
        /// The two checks are independent, so one ability can land on the attack list, the health
        /// list, both, or neither.
        /// </summary>
        public void AddSpecialAbilitySprite(SpecialAbilityType abilityType) {
            bool isAttackSprite = CardViewIconUtils.IsAttackTypeSprite(abilityType);
            if (isAttackSprite) {
                AddAttackSprite(abilityType);
            }

            bool isHealthSprite = CardViewIconUtils.IsHealthTypeSprite(abilityType);
            if (isHealthSprite) {
                AddHealthSprite(abilityType);
            }
        }

        public void AddAttackSprite(SpecialAbilityType attackType) {
            if (!AttackSpritesEnabled.Contains(attackType)) {
                AttackSpritesEnabled.Add(attackType);
            }

            // Refreshes even when the type was already present, so the sprite is rebuilt on every
            // call.
            RefreshAttackSprite();
        }

        public void RemoveAttackSprite(SpecialAbilityType attackType) {
            AttackSpritesEnabled.Remove(attackType);
            RefreshAttackSprite();
        }

        /// <summary>
        /// Decides from the full list, not from the latest change, so the sprite always reflects
        /// every enabled attack ability, including the empty-list case.
        /// </summary>
        private void RefreshAttackSprite() {
            CardFrameIconType attackType = AttackIconDecider.GetAttackSpriteType(AttackSpritesEnabled);
            AttackSpriteRenderer.sprite = IconSprites.GetSpriteByType(attackType);
        }

        public void AddHealthSprite(SpecialAbilityType healthType) {
            if (!HealthSpritesEnabled.Contains(healthType)) {
                HealthSpritesEnabled.Add(healthType);
            }

            RefreshHealthSprite();
        }

        public void RemoveHealthSprite(SpecialAbilityType healthType) {
            HealthSpritesEnabled.Remove(healthType);
            RefreshHealthSprite();
        }

        private void RefreshHealthSprite() {
            CardFrameIconType healthType = HealthIconDecider.GetHealthSpriteType(HealthSpritesEnabled);
            HealthSpriteRenderer.sprite = IconSprites.GetSpriteByType(healthType);
        }

        /// <summary>
        /// Empties the list and then refreshes, so the health sprite becomes whatever the decider
        /// picks for no abilities.
        /// </summary>
        public void ClearAllEnabledHealthSprites() {
            HealthSpritesEnabled.Clear();
            RefreshHealthSprite();
        }

        public void ClearAllEnabledAttackSprites() {
            AttackSpritesEnabled.Clear();
            RefreshAttackSprite();
        }
    }
}
