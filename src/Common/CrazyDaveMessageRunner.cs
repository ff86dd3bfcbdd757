/*
 * Plays a list of localized messages in order through the shared Crazy Dave signals. Start stores
 * the list, subscribes to intro and outro completion and asks the view to show itself. When the
 * intro finishes, the runner starts listening for taps and shows the first message. A tap shows
 * the next message only after TapDelay seconds since the last one. After the last message, the
 * next accepted tap asks the view to hide. When the outro finishes, the runner unsubscribes, drops
 * the list and dispatches CompleteSignal.
 */
using UnityEngine;
using BravoNor.Utilities;
using BravoNor.Store;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class CrazyDaveMessageRunner
    {
        private MessageList Messages;

        private int          NextMessageIndex;

        private float        TimeLastMessageShown;

        public readonly Signal CompleteSignal = new Signal();

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public TimeProvider TimeProvider { private get; set; }

        [Inject]
        public CrazyDaveIntroCompleteSignal CrazyDaveIntroCompleteSignal { private get; set; }

        [Inject]
        public CrazyDaveOutroCompleteSignal CrazyDaveOutroCompleteSignal { private get; set; }

        [Inject]
        public ShowCrazyDaveMessageSignal ShowCrazyDaveMessageSignal { private get; set; }

        [Inject]
        public ShowCrazyDaveSignal ShowCrazyDaveSignal { private get; set; }

        [Inject]
        public HideCrazyDaveSignal HideCrazyDaveSignal { private get; set; }

        [Inject]
        public CrazyDaveTappedSignal CrazyDaveTappedSignal { private get; set; }

        public CrazyDaveMessageRunner()
        {
        }

        public void Start(MessageList messages)
        {
            Messages = messages;

            CrazyDaveIntroCompleteSignal.AddListener(HandleIntroComplete);
            CrazyDaveOutroCompleteSignal.AddListener(HandleOutroComplete);

            ShowCrazyDaveSignal.Dispatch();
        }

        private void HandleIntroComplete()
        {
            // This is a one-shot listener, so later intro completions do not start the sequence a
            // second time.
            CrazyDaveIntroCompleteSignal.RemoveListener(HandleIntroComplete);

            CrazyDaveTappedSignal.AddListener(HandleInputReceived);
            ShowNextMessage();
        }

        private void ShowNextMessage()
        {
            if(HasMoreMessages())
            {
                string messageId = GetNextMessageId();
                string translation = LocalizationMapper.TranslateString(messageId);
                // This timestamp is the reference that EnoughTimePassedSinceLastMessage measures
                // the tap delay from.
                TimeLastMessageShown = TimeProvider.GetUnscaledTime();
                ShowCrazyDaveMessageSignal.Dispatch(translation);
            }
            else
            {
                HideView();
            }
        }

        private void HandleInputReceived()
        {
            var currentTime = TimeProvider.GetUnscaledTime();
            bool enoughTimePassed = EnoughTimePassedSinceLastMessage(currentTime);
            if(enoughTimePassed)
            {
                ShowNextMessage();
            }
        }

        private void HideView()
        {
            // Taps stop being handled from here on, so nothing advances while the view animates
            // out. The sequence ends only when the outro completes.
            CrazyDaveTappedSignal.RemoveListener(HandleInputReceived);
            HideCrazyDaveSignal.Dispatch();
        }

        private void HandleOutroComplete()
        {
            CrazyDaveOutroCompleteSignal.RemoveListener(HandleOutroComplete);

            // Removed here as well for the case where the outro completes before HideView has run.
            CrazyDaveTappedSignal.RemoveListener(HandleInputReceived);

            Messages = null;
            CompleteSignal.Dispatch();
        }

        public bool HasMoreMessages()
        {
            return Messages != null && NextMessageIndex < Messages.MessageIds.Count;
        }

        public string GetNextMessageId()
        {
            // Post-increment returns the current id and then advances the index, so callers must
            // check HasMoreMessages first.
            return Messages.MessageIds[NextMessageIndex++];
        }

        public bool EnoughTimePassedSinceLastMessage(float currentTime)
        {
            float timeLapsed = currentTime - TimeLastMessageShown;
            // With TapDelay 0.5 and a message shown at 10.0, a tap at 10.3 gives 0.3 and is
            // ignored, while a tap at 10.6 passes. This needs Messages to be non-null.
            return timeLapsed >= Messages.TapDelay;
        }
    }
}
