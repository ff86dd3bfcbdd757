/*
 * Tests an effect animation's runtime type in a fixed order, a card played to a lane first and
 * then a phase-indicator update, and builds the matching sound event name builder; only the lane
 * builder is handed the injected services.
 */
using Assets.Scripts.Game;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.Common
{
	/// <summary>
	/// Picks the sound event name builder for an effect animation by its type; animations that
	/// make no named sound give null.
	/// </summary>
	public class SoundEventNameBuilderFactory
	{
		private const string PLAYED_STATE = "Played";

		[Inject]
		public CardGuidFinder CardGuidFinder { private get; set; }

		[Inject]
		public EntityModel EntityModel { private get; set; }

		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }

		public virtual SoundEventNameBuilder CreateBuilder(EffectAnimation animation)
		{
			var playCard = animation as PlayCardToLaneAnimation;
			if (playCard != null)
			{
				var cardData = CardDataProvider.GetCardData(CardGuidFinder.GetAssetId(playCard.CardEntityId));
				// A card whose data is not a fighter counts as a Trick, so a played card always
				// gives either "Fighter" or "Trick", paired with the "Played" state.
				string playableType = cardData.IsFighter ? "Fighter" : "Trick";
				return new LaneCombatEffectAnimationSoundEventNameBuilder(playCard, CardGuidFinder, EntityModel, CardDataProvider, playableType, PLAYED_STATE);
			}
			var phaseIndicator = animation as UpdatePhaseIndicatorEffectAnimation;
			if (phaseIndicator != null)
			{
				return new SetGamePhaseIndicatorSoundEventNameBuilder(phaseIndicator);
			}
			return null;
		}
	}
}
