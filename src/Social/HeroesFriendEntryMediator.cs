/*
 * Refreshes the entry from the view's current friend at three points: on register, when a friend
 * is set, and each time the friend rank list updates. Each refresh reads the cached rank profile
 * and the unread-message flag; with no friend set it does nothing.
 */
using AntFarm;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Shows the friend's rank and whether their chat has unread messages, again after each rank
    /// list update.
    /// </summary>
    public class HeroesFriendEntryMediator : Mediator
    {
        [Inject]
        public HeroesFriendEntryView View { private get; set; }

        [Inject]
        public IFriendsRankService FriendsRankService { private get; set; }

        [Inject]
        public OnUpdateFriendsRankListCompleteSignal UpdateRankSignal { private get; set; }

        public override void OnRegister()
        {
            View.AntFarmFriendEntryView.FriendSetSignal.AddListener(HandleFriendSet);
            UpdateRankSignal.AddListener(UpdateEntry);
            // Covers a friend set on the view before this mediator registered; UpdateEntry returns
            // early if there is none.
            UpdateEntry();
        }

        public override void OnRemove()
        {
            View.AntFarmFriendEntryView.FriendSetSignal.RemoveListener(HandleFriendSet);
            UpdateRankSignal.RemoveListener(UpdateEntry);
        }

        private void HandleFriendSet(FriendRecord friend)
        {
            // The signal's argument is ignored; UpdateEntry reads the friend from the view.
            UpdateEntry();
        }

        private void UpdateEntry()
        {
            FriendRecord friend = View.AntFarmFriendEntryView.Friend;
            if (friend == null)
            {
                return;
            }
            View.PlayerProfileView.SetProfileViewData(FriendsRankService.GetProfileData(friend.PersonaId));
            // The unread state is refreshed only on the three triggers above.
            View.SetActiveChat(friend.HasUnreadMessages());
        }
    }
}
