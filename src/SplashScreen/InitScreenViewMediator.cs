/*
 * Pairs an empty marker view with a mediator that destroys that view's GameObject when
 * HideInitScreenSignal is dispatched.
 */
using UnityEngine;
using BravoNor.Game;
using strange.extensions.mediation.impl;

namespace BravoNor.SplashScreen
{
	public class InitScreenView : View
	{

	}

	public class InitScreenViewMediator : Mediator
	{
		[Inject]
		public InitScreenView View { private get; set; }
  
		[Inject]
		public HideInitScreenSignal HideIntroScreenSignal { private get; set; }

		public override void OnRegister()
		{
			HideIntroScreenSignal.AddListener( HideScreen );
		}

		public override void OnRemove()
		{
			HideIntroScreenSignal.RemoveListener( HideScreen );
		}

		public void HideScreen()
		{
			// The view's whole GameObject is destroyed, so the init screen is removed entirely
			// rather than hidden.
			Object.Destroy( View.gameObject );
		}
    }
}
