/*
 * Maps each of the name entry view's three refusal signals to a generic sound request built from
 * the matching field on the view. The mediator only plays sounds; it changes neither the entry nor
 * any text. Listeners are removed in OnRemove, so a removed mediator plays no further sounds.
 */
using BravoNor.Game;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Plays the view's sound for each way a name entry can be refused.
    /// </summary>
    public class HeroesNameEntryMediator : Mediator
    {
        [Inject]
        public HeroesNameEntryView View { private get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        public override void OnRegister()
        {
            View.NameEntryView.OnInvalidNameEnteredSignal.AddListener(HandleInvalidName);
            View.NameEntryView.OnDuplicateNameEnteredSignal.AddListener(HandleDuplicateName);
            View.NameEntryView.OnNotConnectedSignal.AddListener(HandleNotConnected);
        }

        public override void OnRemove()
        {
            View.NameEntryView.OnInvalidNameEnteredSignal.RemoveListener(HandleInvalidName);
            View.NameEntryView.OnDuplicateNameEnteredSignal.RemoveListener(HandleDuplicateName);
            View.NameEntryView.OnNotConnectedSignal.RemoveListener(HandleNotConnected);
        }

        private void HandleInvalidName()
        {
            // Each refusal dispatches its own sound request. The handlers take no arguments
            // because these signals carry none.
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.InvalidNameEnteredSoundSignal));
        }

        private void HandleDuplicateName()
        {
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.DuplicateNameEnteredSoundSignal));
        }

        private void HandleNotConnected()
        {
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.NotConnectedSoundSignal));
        }
    }
}
