using System;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// Either button closes the box first, then runs the caller's action for it.
    /// </summary>
    public class GenericYesNoMessageBoxViewMediator : Mediator
    {
        [Inject]
        public GenericYesNoMessageBoxView View { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        private bool Answered;

        public override void OnRegister()
        {
            View.YesTappedSignal.AddListener(HandleYes);
            View.NoTappedSignal.AddListener(HandleNo);
        }

        public override void OnRemove()
        {
            View.YesTappedSignal.RemoveListener(HandleYes);
            View.NoTappedSignal.RemoveListener(HandleNo);
        }

        private void HandleYes()
        {
            Answer(View.Parameters.OnYesButtonTapped);
        }

        private void HandleNo()
        {
            Answer(View.Parameters.OnNoButtonTapped);
        }

        private void Answer(Action action)
        {
            // A second tap before the box is gone would pop the screen below it.
            if (Answered)
            {
                return;
            }
            Answered = true;
            ScreenLoader.PopScreen();
            if (action != null)
            {
                action();
            }
        }
    }
}
