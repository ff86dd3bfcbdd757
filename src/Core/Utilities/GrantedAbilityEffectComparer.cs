using System.Reflection;
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Matches an ability grant of Abilitytype, read from the grant's AbilityType.
    /// </summary>
    public class GrantedAbilityEffectComparer : EffectComparer
    {
        public Engine.Components.GrantableAbilityType Abilitytype;

        public bool Matches(Effect effect)
        {
            FieldInfo abilityType = effect.GetType().GetField("AbilityType");
            return effect is GrantAbilityEffect && abilityType != null && Equals(abilityType.GetValue(effect), Abilitytype);
        }
    }
}
