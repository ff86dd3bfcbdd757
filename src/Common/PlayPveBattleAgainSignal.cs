/*
 * Strange signal with no payload, used to replay a PvE battle.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class PlayPveBattleAgainSignal : Signal
	{
	}
}
