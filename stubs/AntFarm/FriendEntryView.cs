// Stand-in for AntFarm.FriendEntryView and AntFarm.FriendInvitationEntryView: one row of the friends list, with its friend's remove, chat and challenge screens.
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace AntFarm
{
    public class FriendEntryView : View
    {
        [Inject] public IScreenLoader ScreenLoader { get; set; }

        public readonly Signal<FriendRecord> FriendSetSignal = new Signal<FriendRecord>();

        public FriendRecord Friend { get; private set; }

        public void SetFriend(FriendRecord friend)
        {
            Friend = friend;
            FriendSetSignal.Dispatch(friend);
        }

        public string GetPersonaId()
        {
            return Friend == null ? null : Friend.PersonaId;
        }

        public RemoveFriendView OpenRemoveFriend()
        {
            RemoveFriendView view = ScreenLoader.LoadView<RemoveFriendView>(AntFarmSocialModule.PREFAB_FOLDER + "RemoveFriend", null);
            view.SetFriend(Friend);
            return view;
        }

        public PlayerChatView OpenChat()
        {
            PlayerChatView view = ScreenLoader.LoadView<PlayerChatView>(AntFarmSocialModule.PREFAB_FOLDER + "PlayerChat", null);
            view.SetFriend(Friend);
            return view;
        }

        public ChallengeMenuView OpenChallenge()
        {
            ChallengeMenuView view = ScreenLoader.LoadView<ChallengeMenuView>(AntFarmSocialModule.PREFAB_FOLDER + "ChallengeMenu", null);
            view.SetFriend(Friend);
            return view;
        }
    }

    public class FriendInvitationEntryView : View
    {
        public FriendRecord Invitation;

        public string GetPersonaId()
        {
            return Invitation == null ? null : Invitation.PersonaId;
        }
    }
}
