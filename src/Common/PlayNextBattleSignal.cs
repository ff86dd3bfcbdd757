/*
 * Strange signal with no payload, used to request the next battle.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class PlayNextBattleSignal : Signal
	{
	}
}
