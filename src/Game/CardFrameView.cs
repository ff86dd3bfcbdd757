/*
 * Shows a card's cost, attack and health and their icons. Stats are either set outright or
 * adjusted by a change, and a whole EntityState can be applied in one call through
 * SetDataFromState.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    /// <summary>
    /// The frame of a card: its cost, attack and health and their icons.
    /// </summary>
    public interface CardFrameView : ViewObject, MecanimControlledView
    {
        /// <summary>
        /// The SetInitial and Set methods take absolute values, while TakeDamage, HealDamage,
        /// BuffAttack, BuffHealth and ModifySunCost take amounts of change.
        /// </summary>
        void SetInitialAttack(int attack);
        void SetInitialHealth(int health);
        void SetSunCost(int sunCost);
        void SetHealth(int knownHealth);
        void TakeDamage(int damage);
        void HealDamage(int healAmount);
        void BuffAttack(int attackDelta);
        void BuffHealth(int healthDelta);
        void ModifySunCost(int sunCostDelta);
        void SetColor(CardColor cardColor);
        void SetFrameSprites(CardFrameSpriteData data);
        /// <summary>
        /// lockVisibility defaults to false when the caller leaves it out.
        /// </summary>
        void SetTextElementVisibility(bool visible, bool lockVisibility = false);
        void SetDataFromState(EntityState state);
        void ResetState();
        void HandlePlayedToBoard();
        void ShowInHand();
        void ShowFacedown();
        void Reveal();
        void Die();
        void Hide();
    }
}
