/*
 * Fills the remove-friend view with the friend's display name and cached rank profile. This
 * happens right away if a friend is already set at register, and again whenever a friend is set.
 */
using AntFarm;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Shows the name and rank of the friend the player is about to remove.
    /// </summary>
    public class HeroesRemoveFriendMediator : Mediator
    {
        [Inject]
        public HeroesRemoveFriendView View { private get; set; }

        [Inject]
        public IFriendsRankService FriendsRankService { private get; set; }

        public override void OnRegister()
        {
            View.RemoveFriendView.FriendSetSignal.AddListener(ShowFriend);
            // ShowFriend dereferences the friend, so a view with no friend yet waits for the
            // signal instead.
            if (View.RemoveFriendView.Friend != null)
            {
                ShowFriend(View.RemoveFriendView.Friend);
            }
        }

        public override void OnRemove()
        {
            View.RemoveFriendView.FriendSetSignal.RemoveListener(ShowFriend);
        }

        private void ShowFriend(FriendRecord friend)
        {
            View.FriendName.text = friend.DisplayName;
            // A friend with no cached rank gets the default, unranked profile.
            View.PvpProfileInstantiatingView.SetProfileViewData(FriendsRankService.GetProfileData(friend.PersonaId));
        }
    }
}
