/*
 * Wraps settable AnimationEventData and builds EffectAnimations for required events, event ids,
 * target reactions and particles. It reports whether it has been activated and offers Preload and
 * HandleEnd hooks.
 */
namespace BravoNor.Game {
	public interface AnimationEventAction
	{
		bool HasBeenActivated { get; }

		AnimationEventData EventData { get; set; }

		EffectAnimation CreateAnimationForRequiredEvent();

		EffectAnimation CreateAnimationForEventId(int eventId);

		EffectAnimation CreateTargetReactionAnimation(AnimationEventType eventType);

		EffectAnimation CreateExtraTargetReactionAnimation();

		EffectAnimation RetrieveFactoryAndCreateParticle(AnimationEventType eventType);

		void HandleEnd();

		void Preload();
	}
}
