using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    /// <summary>
    /// Which badge an ability's icon goes on: attack abilities on the attack badge, defensive ones
    /// on the health badge.
    /// </summary>
    public static class CardViewIconUtils
    {
        public static bool IsAttackTypeSprite(SpecialAbilityType abilityType)
        {
            switch (abilityType)
            {
                case SpecialAbilityType.Deadly:
                case SpecialAbilityType.Frenzy:
                case SpecialAbilityType.Truestrike:
                case SpecialAbilityType.StrikeThroughDamage:
                case SpecialAbilityType.Ambush:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsHealthTypeSprite(SpecialAbilityType abilityType)
        {
            return abilityType == SpecialAbilityType.Armor || abilityType == SpecialAbilityType.Unhurtable;
        }
    }
}
