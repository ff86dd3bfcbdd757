/*
 * Keeps the profile shown on a friend-invitation entry in step with rank data. On register it
 * subscribes to the rank-list-complete signal and refreshes once straight away; on remove it
 * unsubscribes so a removed entry gets no further updates.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
	public class HeroesFriendInvitationEntryMediator : Mediator
    {
		[Inject]
		public HeroesFriendInvitationEntryView View { private get; set; }

        [Inject]
        public IFriendsRankService FriendsRankService { private get; set; }

        [Inject]
        public OnUpdateFriendsRankListCompleteSignal UpdateRankSignal { private get; set; }

        public override void OnRegister()
        {
            this.UpdateRankSignal.AddListener(UpdateFriendRank);
            this.UpdateFriendRank();
        }
		
		public override void OnRemove()
		{
		    this.UpdateRankSignal.RemoveListener(UpdateFriendRank);
		}

        public void UpdateFriendRank()
        {
            // With no persona id there is nothing to look up, so the profile view is left
            // unchanged.
            string id = this.View.FriendInvitationEntryView.GetPersonaId();
            if(!string.IsNullOrEmpty(id))
            {
                this.View.PlayerProfileView.SetProfileViewData(this.FriendsRankService.GetProfileData(id));
            }
        }
   }
}
