/*
 * Reports the active combat lane to sound as an offset from the first lane id.
 */
using System.Collections.Generic;
using Assets.Scripts.Game;
using BravoNor.Game;

namespace BravoNor.Common
{
	public class LaneCombatStartSoundEventParametersBuilder : SoundEventParametersBuilder
	{
		private const int FIRST_LANE = 140;

		private readonly int Lane;

		public LaneCombatStartSoundEventParametersBuilder(int laneId)
		{
			Lane = laneId;
		}

		public Dictionary<AudioRTPCList, object> Parameters
		{
			get
			{
				// Lane ids start at FIRST_LANE, so lane id 142 becomes 2, and ids below 140 give
				// negative numbers.
				var mainStreetLaneNumber = Lane - FIRST_LANE;
				return new Dictionary<AudioRTPCList, object>
				{
					{AudioRTPCList.COMBAT_ACTIVELANE_RTPC, mainStreetLaneNumber}
				};
			}
		}
	}
}
