/*
 * Defines the social signals for chat messages, pending invites and requests to show the friends
 * screen, plus the HUD chat icon view. The icon forwards taps unless interaction is disabled, and
 * it shows a badge for unread items. The count goes into a text field when one is assigned.
 * Whether there are messages drives an animator bool, or, with no animator, the badge root's
 * visibility. New messages can also fire an animator trigger.
 */
namespace BravoNor.Social
{
    using AntFarm;
    using strange.extensions.mediation.impl;
    using strange.extensions.signal.impl;
    using TMPro;
    using UnityEngine;
    
    public class OnChatMessageSignal : Signal<ChatLog>
    {
        
    }

    public class OnPendingInviteSignal : Signal
    {
        
    }
    
    public class TryDisplayFriendsScreenSignal : Signal
    {
        
    }

    public class ChatHudIconView : View
    {
        public TextMeshProUGUI IncomingMessageCounter;
        public Animator ChatIconAnimator;
        public GameObject IncomingMessageHolderRoot;
        public string ReceivedIncomingMessageAnimTrigger;
        public string HasIncomingMessagesAnimParameter;
        private bool InteractionDisabled;

        [System.NonSerialized]
        public Signal OnTappedSignal = new Signal();

        public void OnTapped()
        {
            if (!InteractionDisabled)
            {
                OnTappedSignal.Dispatch();
            }
        }
        
        public void UpdateBadgeCount(int badgeCount)
        {
            if (IncomingMessageCounter != null)
            {
                IncomingMessageCounter.text = badgeCount.ToString();
            }
            bool hasIncomingMessages = badgeCount > 0;
            // Example: a count of 0 sets the bool false or hides the root, and a count of 3 shows
            // it. The counter text still reads "0" in the first case.
            if (ChatIconAnimator != null)
            {
                ChatIconAnimator.SetBool(HasIncomingMessagesAnimParameter, hasIncomingMessages);
            }
            else
            {
                // With no animator, IncomingMessageHolderRoot must be assigned.
                IncomingMessageHolderRoot.SetActive(hasIncomingMessages);
            }
        }
        
        public void ReceivedIncomingMessage()
        {
            if (ChatIconAnimator != null)
            {
                // Without an animator the new-message cue is skipped; only the badge shows.
                ChatIconAnimator.SetTrigger(ReceivedIncomingMessageAnimTrigger);
            }
        }

        public void SetInteractionDisabled(bool disabled)
        {
            InteractionDisabled = disabled;
        }
    }
}
