/*
 * Shows the fatal error view whenever FatalOutOfDiskErrorSignal is dispatched while the mediator
 * is registered.
 */
using BravoNor.Application;
using strange.extensions.mediation.impl;

namespace BravoNor.SplashScreen
{
    public class FatalErrorViewMediator : Mediator
    {
        [Inject] 
        public FatalErrorView View { private get; set; }

        [Inject]
        public FatalOutOfDiskErrorSignal FatalOutOfDiskErrorSignal { private get; set; }

        public override void OnRegister()
        {
            FatalOutOfDiskErrorSignal.AddListener(ShowScreen);
        }

        public override void OnRemove()
        {
            // Unsubscribing on removal stops later dispatches from calling Show on a view that is
            // gone.
            FatalOutOfDiskErrorSignal.RemoveListener(ShowScreen);
        }

        public void ShowScreen()
        {
            this.View.Show();
        }
    }
}
