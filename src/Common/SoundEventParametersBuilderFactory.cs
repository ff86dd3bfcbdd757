/*
 * Every call counts the cards on the board afresh by scanning all entities. A card played to a
 * lane gives its side, that side's board count and the card's audio type, health and attack. A
 * phase change gives both sides' board counts and their total.
 */
using Assets.Scripts.Game;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Game;

namespace BravoNor.Common
{
	/// <summary>
	/// Picks the sound parameter builder for an effect animation by its type, filling it from the
	/// match state; other animations give null.
	/// </summary>
	public class SoundEventParametersBuilderFactory
	{
		private const int FIGHTER_AUDIO_TYPE = 0;
		private const int TRICK_AUDIO_TYPE = 1;

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public EntityModel EntityModel { private get; set; }

		[Inject]
		public VisualTurnPhaseModel VisualTurnPhaseModel { private get; set; }

		[Inject]
		public CardGuidFinder CardGuidFinder { private get; set; }

		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }

		public virtual SoundEventParametersBuilder CreateBuilder(EffectAnimation animation)
		{
			int localSidekicks;
			int opponentSidekicks;
			var playCard = animation as PlayCardToLaneAnimation;
			if (playCard != null)
			{
				bool isLocal = GameModel.IsLocalPlayer(playCard.PlayerEntityId);
				CountSidekicks(out localSidekicks, out opponentSidekicks);
				var cardData = CardDataProvider.GetCardData(CardGuidFinder.GetAssetId(playCard.CardEntityId));
				// Fighters map to audio type 0 and any other card, a trick, maps to 1; the count
				// passed is the playing side's cards on the board.
				return new LaneCombatEffectAnimationSoundEventParametersBuilder(playCard, isLocal,
					isLocal ? localSidekicks : opponentSidekicks,
					cardData.IsFighter ? FIGHTER_AUDIO_TYPE : TRICK_AUDIO_TYPE,
					cardData.DisplayHealth, cardData.DisplayAttack);
			}
			var phaseIndicator = animation as UpdatePhaseIndicatorEffectAnimation;
			if (phaseIndicator != null)
			{
				bool isLocal = VisualTurnPhaseModel.IsLocalPlayerPhase(phaseIndicator.NewPhase);
				CountSidekicks(out localSidekicks, out opponentSidekicks);
				// The card-specific values are zero here. For a local phase with 3 local and 2
				// opponent cards on the board, this passes 3, then 2 for the other side, then 5 as
				// the total.
				return new LaneCombatEffectAnimationSoundEventParametersBuilder(phaseIndicator, isLocal,
					isLocal ? localSidekicks : opponentSidekicks, 0, 0, 0,
					isLocal ? opponentSidekicks : localSidekicks, localSidekicks + opponentSidekicks);
			}
			return null;
		}

		private void CountSidekicks(out int local, out int opponent)
		{
			local = 0;
			opponent = 0;
			// Only entities with a Location in the Board zone count, and any such card not owned
			// by the local player counts for the opponent.
			foreach (Entity entity in EntityModel.GetAllEntities())
			{
				Location location = entity.GetComponent<Location>();
				if (location == null || location.Zone != CardZone.Board)
				{
					continue;
				}
				if (GameModel.IsLocalPlayersCard(entity.Id))
				{
					local++;
				}
				else
				{
					opponent++;
				}
			}
		}
	}
}
