using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// The button only runs the caller's action, which closes the box itself when it wants to.
    /// </summary>
    public class GenericMessageBoxViewMediator : Mediator
    {
        [Inject]
        public GenericMessageBoxView View { private get; set; }

        public override void OnRegister()
        {
            View.ButtonTappedSignal.AddListener(HandleButtonTapped);
        }

        public override void OnRemove()
        {
            View.ButtonTappedSignal.RemoveListener(HandleButtonTapped);
        }

        private void HandleButtonTapped()
        {
            if (View.Parameters != null && View.Parameters.OnButtonTapped != null)
            {
                View.Parameters.OnButtonTapped();
            }
        }
    }
}
