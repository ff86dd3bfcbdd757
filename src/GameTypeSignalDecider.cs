/*
 * Chooses which signal starts a match: PvP match types get the matchmaking signal and every other
 * type gets the versus-screen signal. The choice depends only on the injected MatchType, and
 * callers dispatch the returned Signal.
 */
using strange.extensions.signal.impl;

namespace BravoNor
{
	public class GameTypeSignalDecider
	{
		private readonly BravoNor.PVP.ShowMatchMakingSignal MatchMakingSignal;
		private readonly BravoNor.Common.ShowVersusScreenSignal PveSignal;
		private readonly MatchType MatchType;

		[Construct]
		public GameTypeSignalDecider (PVP.ShowMatchMakingSignal matchMakingSignal,
			Common.ShowVersusScreenSignal pveSignal, MatchType matchType)
		{
			MatchMakingSignal = matchMakingSignal;
			PveSignal = pveSignal;
			MatchType = matchType;
		}

		public Signal Decide()
		{
			if (MatchType.IsPvp()) {
				return MatchMakingSignal;
			} else {
				return PveSignal;
			}
		}
	}
}
