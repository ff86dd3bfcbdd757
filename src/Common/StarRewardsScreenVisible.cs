/*
 * Strange signal with no payload, marking that the star rewards screen is visible.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class StarRewardsScreenVisible : Signal
	{
	}
}
