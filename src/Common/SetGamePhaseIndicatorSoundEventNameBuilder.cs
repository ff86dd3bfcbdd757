/*
 * Builds the sound event name for a phase indicator change once, at construction, by appending the
 * animation's NewPhase to "Play_UI_Game_ChangePhase_".
 */
using Assets.Scripts.Game;

namespace BravoNor.Common
{
	public class SetGamePhaseIndicatorSoundEventNameBuilder : SoundEventNameBuilder
	{
		private readonly string Phase;

		public SetGamePhaseIndicatorSoundEventNameBuilder(UpdatePhaseIndicatorEffectAnimation effectAnimation)
		{
			Phase = string .Format("Play_UI_Game_ChangePhase_{0}", effectAnimation.NewPhase);
		}

		public string EventName
		{
			get
			{
				return Phase;
			}
		}
	}
}
