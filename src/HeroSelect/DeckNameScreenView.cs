/*
 * Deck name view whose public OnDismiss forwards into OnDismissSignal so the mediator can react.
 */
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace BravoNor.HeroSelect
{
	public class DeckNameScreenView : View 
	{
		public InputField NameInput;

		public Signal OnDismissSignal = new Signal();

		public void OnDismiss()
		{
			OnDismissSignal.Dispatch();
		}
	}
}
