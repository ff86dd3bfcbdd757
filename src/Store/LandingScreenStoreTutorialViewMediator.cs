/*
 * Runs the landing-screen store tutorial when the model says it should be shown. Otherwise it
 * dispatches RemoveOverrideTopHudConfigSignal and stops listening. When shown, the tutorial starts
 * after a short delay, and once its messages complete the store opens on the Packs tab.
 */
using UnityEngine;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.Store
{
    public class LandingScreenStoreTutorialViewMediator : Mediator
    {
        [Inject]
        public LandingScreenStoreTutorialView View { private get; set; }

        [Inject]
        public CrazyDaveMessageRunner MessageRunner { private get; set; }

        [Inject]
        public StoreTutorialModel StoreTutorialModel { private get; set; }

        [Inject]
        public ShowStoreSignal ShowStoreSignal { private get; set; }

        [Inject]
        public LandingScreenStoreTutorialSeenSignal LandingScreenStoreTutorialSeenSignal { private get; set; }

        [Inject]
        public RemoveOverrideTopHudConfigSignal RemoveOverrideTopHudConfigSignal { private get; set; }

        public override void OnRegister()
        {
            // Subscribes before checking the model, so the completion listener is in place before
            // any tutorial can start.
            MessageRunner.CompleteSignal.AddListener(HandleMessagesComplete);
            HandleScreenLoadFinished();
        }

        public override void OnRemove()
        {
            RemoveListeners();
        }

        private void RemoveListeners()
        {
            MessageRunner.CompleteSignal.RemoveListener(HandleMessagesComplete);
        }

        private void HandleScreenLoadFinished()
        {
            if (!StoreTutorialModel.ShouldShowLandingScreenStoreTutorial())
            {
                RemoveOverrideTopHudConfigSignal.Dispatch();
                // No tutorial will run here, so the completion listener is dropped at once.
                RemoveListeners();
            }
            else
            {
                // The tutorial starts 0.1 seconds later through TweenFactory rather than during
                // registration.
                TweenFactory.GetInstance().DelayedCall(0.1f, StartTutorial);
            }
        }

        private void StartTutorial()
        {
            MessageRunner.Start(View.GetMessageList());
            // The seen signal is dispatched as soon as the messages start, not when they finish.
            LandingScreenStoreTutorialSeenSignal.Dispatch();
        }

        private void HandleMessagesComplete()
        {
            RemoveListeners();
            // Unsubscribes first so that a later completion does not open the store again.
            ShowStoreSignal.Dispatch(StoreTab.Packs);
        }
    }
}
