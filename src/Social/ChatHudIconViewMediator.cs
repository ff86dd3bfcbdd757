/*
 * Mediator for the HUD chat icon. It keeps the badge equal to unread chat messages plus pending
 * invites, and routes taps into the friends screen. A tap first checks connectivity. Opening then
 * fetches friends and invites if they have not been fetched, asks for a persona name if the user
 * never set one, or toggles the friends list. TryDisplayFriendsScreenSignal follows the same path
 * without the connectivity check, at most once per session.
 */
namespace BravoNor.Social
{
    using AntFarm;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class ChatHudIconViewMediator : Mediator
    {
        /// <summary>
        /// Static, so the count is shared by every instance for as long as the type stays loaded.
        /// Once it reaches 1, every later TryDisplayFriendsScreenSignal is ignored.
        /// </summary>
        private static int NumberOfTimesSocialDataFetchedInASession = 0;

        [Inject]
        public ChatHudIconView View { get; set; }
        [Inject]
        public SocialService SocialService { get; set; }
        
        [Inject]
        public OnChatMessageSignal OnChatMessageSignal { get; set; }
        
        [Inject]
        public OnPendingInviteSignal OnPendingInviteSignal { get; set; }
        
        [Inject]
        public TryDisplayFriendsScreenSignal TryDisplayFriendsScreenSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.OnTappedSignal.AddListener(HandleTapped);
            OnChatMessageSignal.AddListener(OnChatMessageCallback);
            OnPendingInviteSignal.AddListener(OnPendingInviteCallback);
            TryDisplayFriendsScreenSignal.AddListener(OnTryDisplayFriendsScreen);
            // The kill switch only hides the icon: listeners stay registered and the badge count
            // still runs.
            if (SocialService.IsKillSwitched())
            {
                View.gameObject.SetActive(false);
            }
            UpdateMessageCount();
        }
        
        public override void OnRemove()
        {
            base.OnRemove();
            View.OnTappedSignal.RemoveListener(HandleTapped);
            OnChatMessageSignal.RemoveListener(OnChatMessageCallback);
            OnPendingInviteSignal.RemoveListener(OnPendingInviteCallback);
            TryDisplayFriendsScreenSignal.RemoveListener(OnTryDisplayFriendsScreen);
        }        

        private void HandleTapped()
        {
            // The friends flow is handed to the connectivity check instead of running directly.
            SocialService.CheckNetworkConnectivity(TryDisplayFriendsScreen, null);
        }

        private void OnTryDisplayFriendsScreen()
        {
            if(NumberOfTimesSocialDataFetchedInASession >= 1)
            {
                return;
            } 
            NumberOfTimesSocialDataFetchedInASession++;
            TryDisplayFriendsScreen();
        }

        private void TryDisplayFriendsScreen()
        {
            if (!SocialService.GetFriendsAndInvitesFetchedFlag())
            {
                // When a fetch is needed, this call only starts it; the screen is not opened on
                // this pass.
                SocialService.FetchFriendsAndInvites();
            }
            else
            {
                ToggleFriendsScreen();
            }
        }

        private void ToggleFriendsScreen()
        {
            if (!SocialService.HasPersonaNameBeenSetByUser())
            {
                // Once a name is chosen, OnPersonaNameSelected shows the list instead of toggling
                // it.
                SocialService.ShowPersonaNameSelector(OnPersonaNameSelected);
            }
            else
            {
                SocialService.ToggleFriendsList();
            }
            UpdateMessageCount();
        }

        /// <summary>
        /// Unity calls this on each enable. On the first enable it can run before injection, which
        /// is why UpdateMessageCount checks View and SocialService for null.
        /// </summary>
        public void OnEnable()
        {
            UpdateMessageCount();
        }

        private void OnChatMessageCallback(ChatLog log)
        {
            UpdateMessageCount();
        }
        
        private void OnPendingInviteCallback()
        {
            UpdateInviteCount();
        }

        private void OnPersonaNameSelected()
        {
            SocialService.ShowFriendsList();
        }

        private void UpdateMessageCount()
        {
            if (View == null || SocialService == null)
            {
                return;
            }
            FetchAndUpdateBadgeCount();
        }

        /// <summary>
        /// Does the same work as UpdateMessageCount, because the badge combines both counts.
        /// </summary>
        private void UpdateInviteCount()
        {
            if (View == null || SocialService == null)
            {
                return;
            }
            FetchAndUpdateBadgeCount();
        }

        private void FetchAndUpdateBadgeCount()
        {
            // Example: 2 unread messages and 1 pending invite give a badge of 3.
            var unreadTotal = SocialService.GetChatUnreadMessageCount() + SocialService.GetPendingInvitesCount();
            View.UpdateBadgeCount(unreadTotal);
        }
    }
}
