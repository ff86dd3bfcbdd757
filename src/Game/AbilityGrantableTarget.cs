/*
 * Is a ViewObject that builds effect animations for an ability being granted or removed, given a
 * factory and the ability type.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public interface AbilityGrantableTarget : ViewObject
	{
		EffectAnimation CreateAbilityGrantedAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType);

		EffectAnimation CreateAbilityRemovedAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType);
	}
}
