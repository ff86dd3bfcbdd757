/*
 * Picks the health icon from active abilities: basic with none, or Armor or Unhurtable when that
 * single ability is present.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public static class HealthIconDecider
	{
		public static CardFrameIconType GetHealthSpriteType(List<SpecialAbilityType> activeAbilities)
		{
			var healthSpriteType = CardFrameIconType.BasicHealth;
			if (activeAbilities.Count == 1)
			{
				var ability = activeAbilities[0];

				switch (ability)
				{
					case SpecialAbilityType.Armor:
						healthSpriteType = CardFrameIconType.Armor;
						break;
					case SpecialAbilityType.Unhurtable:
						healthSpriteType = CardFrameIconType.Unhurtable;
						break;
				}
			}
			else if (activeAbilities.Count > 1)
			{
				// Two or more abilities show the Unhurtable icon. There is no separate multi icon
				// for health.
				healthSpriteType = CardFrameIconType.Unhurtable;
			}
			return healthSpriteType;
		}
	}
}
