/*
 * Drives the quest HUD button. The view shows a quest count and a new-quest animator flag, and it
 * forwards taps through a signal. Its mediator listens to that tap signal and to the
 * quest-availability and quest-screen-visible signals. A tap opens the quest screen and blocks
 * further taps until the screen reports that it is visible, and each availability update refreshes
 * both the count and the flag.
 */
using BravoNor.Common;
using BravoNor.Identity;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestButtonView : View
    {
        public TextMeshProUGUI CounterText;
        public Animator QuestAnimator;

        /// <summary>
        /// While this is true, OnButtonTapped drops taps without dispatching anything.
        /// </summary>
        private bool InteractionDisabled = false;

        public readonly Signal OnButtonTappedSignal = new Signal();
        private readonly AnimationParameter NewQuestParameter = new AnimationParameter {Name = "HasNewBool"};

        public void OnButtonTapped()
        {
            if(InteractionDisabled) return;
            OnButtonTappedSignal.Dispatch();
        }

        public void SetCount(int count)
        {
            // The null checks let the view run when no counter label or animator is assigned.
            if (CounterText != null)
            {
                CounterText.text = count.ToString();
            }
        }

        public void SetQuestHudState(bool hasNew)
        {
            if (QuestAnimator != null)
            {
                QuestAnimator.SetBool(NewQuestParameter.Id, hasNew);
            }
        }
        public void SetInteractionDisabled(bool disable)
        {
            InteractionDisabled = disable;
        }
    }

    public class QuestButtonViewMediator: Mediator
    {
        //Avoid opening the screen twice with fast taps
        private bool AllowClick = true;

        [Inject]
        public QuestButtonView View { private get; set; }

        [Inject]
        public ShowQuestScreenSignal ShowQuestScreenSignal { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }

        [Inject]
        public QuestAvailabilityUpdatedSignal QuestAvailabilityUpdatedSignal { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestScreenIsVisibleSignal QuestScreenIsVisibleSignal { private get; set; }

        public override void OnRegister()
        {
            View.OnButtonTappedSignal.AddListener(HandleButtonTapped);
            QuestAvailabilityUpdatedSignal.AddListener(HandleQuestAvailabilityUpdated);
            QuestScreenIsVisibleSignal.AddListener(HandleQuestScreenVisible);
            // Called once at registration, so the button shows the current state before any
            // availability signal fires.
            HandleQuestAvailabilityUpdated();
        }

        public override void OnRemove()
        {
            View.OnButtonTappedSignal.RemoveListener(HandleButtonTapped);
            QuestAvailabilityUpdatedSignal.RemoveListener(HandleQuestAvailabilityUpdated);
            QuestScreenIsVisibleSignal.RemoveListener(HandleQuestScreenVisible);
        }

        void HandleQuestAvailabilityUpdated()
        {
            View.SetCount(QuestProvider.GetDisplayedQuestsCount());

            // Without an identity the new-quest flag is false, and HasNewQuests is called only
            // when an identity exists.
            bool hasNew = IdentityProvider.HasIdentity() && QuestProgressUtils.HasNewQuests(IdentityProvider.GetIdentity());
            View.SetQuestHudState(hasNew);
        }

        private void HandleButtonTapped()
        {
            // AllowClick stays false until QuestScreenIsVisibleSignal fires, so repeated taps
            // before that dispatch nothing.
            if (!AllowClick) return;

            AllowClick = false;
            ShowQuestScreenSignal.Dispatch();
        }

        private void HandleQuestScreenVisible()
        {
            // Re-arms the button once the quest screen reports that it is visible.
            AllowClick = true;
        }
    }
}
