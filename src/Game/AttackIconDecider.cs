/*
 * Picks the attack icon for a card frame from its active special abilities. No abilities gives the
 * basic attack icon, one listed ability gives that ability's icon, and two or more give the multi
 * icon.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    public static class AttackIconDecider
    {
        public static CardFrameIconType GetAttackSpriteType(List<SpecialAbilityType> activeAbilities)
        {
            var attackSpriteType = CardFrameIconType.BasicAttack;
            // activeAbilities must not be null, since Count is read directly. A single ability
            // with no case below, such as Armor, keeps the basic attack icon.
            if (activeAbilities.Count == 1)
            {
                var ability = activeAbilities[0];

                switch (ability)
                {
                    case SpecialAbilityType.Deadly:
                        attackSpriteType = CardFrameIconType.Deadly;
                        break;
                    case SpecialAbilityType.Frenzy:
                        attackSpriteType = CardFrameIconType.Frenzy;
                        break;
                    case SpecialAbilityType.Truestrike:
                        attackSpriteType = CardFrameIconType.Truestrike;
                        break;
                    case SpecialAbilityType.StrikeThroughDamage:
                        attackSpriteType = CardFrameIconType.Strikethrough;
                        break;
                    case SpecialAbilityType.Ambush:
                        attackSpriteType = CardFrameIconType.Ambush;
                        break;
                }
            }
            else if (activeAbilities.Count > 1)
            {
                attackSpriteType = CardFrameIconType.Multi;
            }
            return attackSpriteType;
        }
    }
}
