/*
 * Builds a sound event name for an effect animation from the card it shows. The name combines the
 * playable type, the card's faction, its prefab name and an animation state name.
 */
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Core.Utilities;

namespace BravoNor.Common
{
	public class LaneCombatEffectAnimationSoundEventNameBuilder : SoundEventNameBuilder
	{
		private readonly EffectAnimation EffectAnimation;
		private readonly CardGuidFinder CardGuidFinder;
		private readonly EntityModel EntityModel;
		private readonly CardDataProvider CardDataProvider;
		private readonly string PlayableType;
		private readonly string StateName;

		public LaneCombatEffectAnimationSoundEventNameBuilder(EffectAnimation effectAnimation, CardGuidFinder cardGuidFinder, EntityModel entityModel, CardDataProvider cardDataProvider, string playableType, string stateName)
		{
			EffectAnimation = effectAnimation;
			CardGuidFinder = cardGuidFinder;
			EntityModel = entityModel;
			CardDataProvider = cardDataProvider;
			PlayableType = playableType;
			StateName = stateName;
		}

		public string EventName
		{
			get
			{
				// Only animations that expose a CardView yield a name. Any other EffectAnimation
				// gives null, so callers must handle a missing event name.
				var cardViewProvider = EffectAnimation as CardViewProvider;
				if (cardViewProvider != null)
				{
					var cardView = cardViewProvider.CardView;
					var entityId = cardView.GetCardEntityId();
					var cardData = CardDataProvider.GetCardData(CardGuidFinder.GetAssetId(entityId));
					var prefabName = cardData.PrefabName;
					var faction = EntityModel.GetEntityById(entityId).GetFaction();

					// With playable type A, faction F, prefab P and state S, the result is
					// Play_A_F_P_S. The faction is formatted through its ToString.
					var eventName = string.Format("Play_{0}_{1}_{2}_{3}",
						PlayableType,
						faction,
						prefabName,
						StateName);

					return eventName;
				}
				return null;
			}
		}
	}
}
