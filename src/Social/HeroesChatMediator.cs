/*
 * Listens to the chat view's incoming and outgoing message signals. For each message it dispatches
 * a generic sound request built from the matching sound on the view. The message itself is
 * ignored.
 */
using AntFarm;
using BravoNor.Game;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Plays the view's sound for each message received or sent.
    /// </summary>
    public class HeroesChatMediator : Mediator
    {
        [Inject]
        public HeroesChatView View { private get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        public override void OnRegister()
        {
            View.PlayerChatView.IncomingMessageSignal.AddListener(HandleIncomingMessage);
            View.PlayerChatView.OutgoingMessageSignal.AddListener(HandleOutgoingMessage);
        }

        public override void OnRemove()
        {
            View.PlayerChatView.IncomingMessageSignal.RemoveListener(HandleIncomingMessage);
            View.PlayerChatView.OutgoingMessageSignal.RemoveListener(HandleOutgoingMessage);
        }

        private void HandleIncomingMessage(ChatMessage message)
        {
            // The sound is read from the view at each message, so a sound changed on the view is
            // used from the next message on.
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.IncomingMessageSound));
        }

        private void HandleOutgoingMessage(ChatMessage message)
        {
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.OutgoingMessageSound));
        }
    }
}
