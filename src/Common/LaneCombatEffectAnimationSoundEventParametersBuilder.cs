/*
 * Turns card values and sidekick counts captured at construction into sound parameter values.
 * Which set it reports depends on the concrete type of the effect animation.
 */
using System.Collections.Generic;
using Assets.Scripts.Game;
using BravoNor.Game;

namespace BravoNor.Common
{
	public class LaneCombatEffectAnimationSoundEventParametersBuilder : SoundEventParametersBuilder
	{
		private readonly EffectAnimation EffectAnimation;
		private readonly bool IsLocal;
		private readonly int SidekicksAmount;
		private readonly int AudioCardType;
		private readonly int CardHealth;
		private readonly int CardAttack;
		private readonly int OtherSidekicksAmount;
		private readonly int TotalSidekicksAmount;

		/// <summary>
		/// Only sidekicksAmount is required. The card fields and the other counts default to 0, and
		/// that 0 is what the dictionaries report when callers omit them.
		/// </summary>
		public LaneCombatEffectAnimationSoundEventParametersBuilder(EffectAnimation effectAnimation, bool isLocal, int sidekicksAmount, int audioCardType = 0, int cardHealth = 0, int cardAttack = 0, int otherSidekicksAmount = 0, int totalSidekicksAmount = 0)
		{
			EffectAnimation = effectAnimation;
			IsLocal = isLocal;
			SidekicksAmount = sidekicksAmount;
			AudioCardType = audioCardType;
			CardHealth = cardHealth;
			CardAttack = cardAttack;
			OtherSidekicksAmount = otherSidekicksAmount;
			TotalSidekicksAmount = totalSidekicksAmount;
		}

		public Dictionary<AudioRTPCList, object> Parameters
		{
			get
			{
				// Playing a card to a lane reports the card's type, its health under the defence
				// key, and its attack. Any animation type other than the two checked here returns
				// null.
				if (EffectAnimation is PlayCardToLaneAnimation)
				{
					return new Dictionary<AudioRTPCList, object>
					{
						{AudioRTPCList.METACARDSLASTPLAYEDTYPERTPC, AudioCardType},
						{AudioRTPCList.METACARDSLASTPLAYEDDEFENSERTPC, CardHealth},
						{AudioRTPCList.METACARDSLASTPLAYEDATTACKRTPC, CardAttack}
					};
				}
				if (EffectAnimation is UpdatePhaseIndicatorEffectAnimation)
				{
					// The two sides swap with IsLocal. When true, SidekicksAmount goes to the
					// player key and OtherSidekicksAmount to the opponent key; when false, the
					// mapping is reversed.
					var playerSide = IsLocal ? AudioRTPCList.PLAYERSIDEKICKSNUMBERINPLAYRTPC : AudioRTPCList.OPPONENTSIDEKICKSNUMBERINPLAYRTPC;
					var opponentSide = !IsLocal ? AudioRTPCList.PLAYERSIDEKICKSNUMBERINPLAYRTPC : AudioRTPCList.OPPONENTSIDEKICKSNUMBERINPLAYRTPC;
					return new Dictionary<AudioRTPCList, object>
					{
						{playerSide, SidekicksAmount},
						{opponentSide, OtherSidekicksAmount},
						{AudioRTPCList.TOTALSIDEKICKSNUMBERINPLAYRTPC, TotalSidekicksAmount}
					};
				}
				return null;
			}
		}
	}
}
