/*
 * Asks the rank service to sync the friends rank list for the user's friends' persona ids, doing
 * nothing when the user has no friends.
 */
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    public class UpdateFriendsRankListCommand : Command
    {
        [Inject]
        public IFriendsRankService RankService { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        public override void Execute()
        {
            var friendsPersonaIds = SocialService.GetFriendsPersionaIds();
            // An empty id list returns early, so Sync is never called with nothing to sync.
            if (friendsPersonaIds.Count == 0)
            {
                return;
            }

            RankService.Sync(friendsPersonaIds);
        }
    }
}
