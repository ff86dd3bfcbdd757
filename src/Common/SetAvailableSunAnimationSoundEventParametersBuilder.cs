/*
 * Builds the sound parameters for the sun-amount animation: one entry that maps the sun amount to
 * the player or opponent remaining-resource RTPC, chosen by IsLocal. Each read builds a new
 * dictionary.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
	public class SetAvailableSunAnimationSoundEventParametersBuilder : SoundEventParametersBuilder
	{
		private readonly bool IsLocal;
		private readonly int SunAmount;

		public SetAvailableSunAnimationSoundEventParametersBuilder(bool isLocal, int sunAmount)
		{
			IsLocal = isLocal;
			SunAmount = sunAmount;
		}

		public Dictionary<AudioRTPCList, object> Parameters
		{
			get
			{
				AudioRTPCList parameter = (IsLocal)? AudioRTPCList.PLAYERRESOURCEREMAININGRTPC: AudioRTPCList.OPPONENTRESOURCEREMAININGRTPC;
				return new Dictionary<AudioRTPCList, object>() { { parameter, SunAmount } };
			}
		}
	}
}
