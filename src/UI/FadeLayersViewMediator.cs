/*
 * Passes each SetFadeStateSignal payload on to the injected FadeLayersView. It listens only
 * between OnRegister and OnRemove.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI
{
	public class FadeLayersViewMediator : Mediator
	{
		[Inject]
		public FadeLayersView View { private get; set; }
		[Inject]
		public SetFadeStateSignal FadeSignal { private get; set; }

		public override void OnRegister()
		{
			FadeSignal.AddListener (SetFadeStateOnView);
		}

		public override void OnRemove()
		{
			FadeSignal.RemoveListener (SetFadeStateOnView);
		}

	    private void SetFadeStateOnView(FadeStateValues values) {
		    // ToBackdrop is the screen whose sorting layers the fade is placed under; null keeps
		    // the Default sorting layer.
		    View.SetFadeState( values.IsFaded, values.Layer, values.FadeAlpha, values.ToBackdrop);
	    }

	}
}
