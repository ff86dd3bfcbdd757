/*
 * Strange signal with no payload, used to show the quest screen.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowQuestScreenSignal : Signal
	{
	}
}
