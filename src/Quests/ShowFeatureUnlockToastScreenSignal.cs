/*
 * Signal carrying toast arguments; its constructor adds nothing to the base signal.
 */
using BravoNor.Common;
using strange.extensions.signal.impl;
using BravoNor.UI;
namespace BravoNor.Quests
{
	public class ShowFeatureUnlockToastScreenSignal : Signal<ToastArguments>
	{
		public ShowFeatureUnlockToastScreenSignal()
		{
		}
	}
}
