/*
 * Connects the debug map view to the screen stack. On registration it fills the view with every
 * progression node and hooks the selection and close signals, and on removal it unhooks those same
 * two listeners.
 */
using BravoNor.Common;
using BravoNor.Progression;
using BravoNor.ProgressionScreen;
using strange.extensions.mediation.impl;

namespace BravoNor.PVE
{
	/// <summary>
	/// Lists every PvE node; picking one closes the map and plays that node.
	/// </summary>
	public class DebugProgressionMapMediator : Mediator
	{
		[Inject]
		public DebugProgressionMapView View { private get; set; }

		[Inject]
		public ProgressionUtility ProgressionUtility { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public ShowWhatsAfterProgressionScreenSignal ShowWhatsAfterProgressionScreenSignal { private get; set; }

		public override void OnRegister()
		{
			View.NodeSelectedSignal.AddListener(HandleNodeSelected);
			// The same method group is passed to RemoveListener in OnRemove; delegates made from
			// the same method and target compare equal, so the removal matches.
			View.CloseSignal.AddListener(ScreenLoader.PopScreen);
			View.ShowNodes(ProgressionUtility.GetAllProgressionNodes());
		}

		public override void OnRemove()
		{
			View.NodeSelectedSignal.RemoveListener(HandleNodeSelected);
			View.CloseSignal.RemoveListener(ScreenLoader.PopScreen);
		}

		private void HandleNodeSelected(ProgressionNode node)
		{
			// The map is popped first, so it has left the stack before the node's follow-up screen
			// is requested.
			ScreenLoader.PopScreen();
			ShowWhatsAfterProgressionScreenSignal.Dispatch(node);
		}
	}
}
