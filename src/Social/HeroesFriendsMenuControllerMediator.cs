using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Orders the friends list by unread chat, rank and name, and asks for fresh ranks each time
    /// the list opens.
    /// </summary>
    public class HeroesFriendsMenuControllerMediator : Mediator
    {
        [Inject]
        public HeroesFriendsMenuControllerView View { private get; set; }

        [Inject]
        public IFriendsRankService FriendsRankService { private get; set; }

        [Inject]
        public UpdateFriendsRankListSignal UpdateFriendsRankListSignal { private get; set; }

        [Inject]
        public OnUpdateFriendsRankListCompleteSignal UpdateRankSignal { private get; set; }

        public override void OnRegister()
        {
            View.FriendsMenuView.SortComparer = new HeroesFriendSortComparer { IFriendsRankService = FriendsRankService };
            UpdateRankSignal.AddListener(View.FriendsMenuView.Refresh);
            UpdateFriendsRankListSignal.Dispatch();
        }

        public override void OnRemove()
        {
            UpdateRankSignal.RemoveListener(View.FriendsMenuView.Refresh);
        }
    }
}
