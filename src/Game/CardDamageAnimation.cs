/*
 * Applies damage to the card frame, plays the avatar's damage animation unless skipped, and
 * completes at once.
 */
using BravoNor.Common;

namespace BravoNor.Game
{
	public class CardDamageAnimation : EffectAnimation
	{
		public CardFrameView Frame;
		public CardAvatarView Avatar;
		public int DamageAmount;
		public bool SkipAvatarAnimation;
		bool IsComplete;

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return IsComplete;
		}

		protected override void OnStarted()
		{
			// Zero or negative damage plays nothing, but the animation still completes and
			// signals.
			if (DamageAmount > 0)
			{
				Frame.TakeDamage(DamageAmount);
				if (!SkipAvatarAnimation)
				{
					Avatar.TakeDamage();
				}
			}
			IsComplete = true;
			CompleteSignal.Dispatch(this);
		}
	}
}
