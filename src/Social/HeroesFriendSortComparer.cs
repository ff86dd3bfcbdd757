/*
 * Orders friend records: unread messages first, then higher rank first when a rank service is set,
 * then display name in current-culture order.
 */
using System;
using AntFarm;

namespace BravoNor.Social
{
	public class HeroesFriendSortComparer : SortComparerBase
    {
	    /// <summary>
	    /// Set from code; NonSerialized keeps it out of Unity serialization, and null skips rank
	    /// ordering.
	    /// </summary>
	    [NonSerialized]
        public IFriendsRankService IFriendsRankService;

		public override int Compare(FriendRecord a, FriendRecord b)
        {
            if (a.HasUnreadMessages() && !b.HasUnreadMessages())
            {
                return -1;
            }

            if (b.HasUnreadMessages() && !a.HasUnreadMessages())
            {
                return 1;
            }

            if (this.IFriendsRankService != null)
            {
                int rankA = this.IFriendsRankService.GetRank(a.PersonaId);
                int rankB = this.IFriendsRankService.GetRank(b.PersonaId);
                if (rankA != rankB)
                {
                    // Arguments reversed so higher rank sorts first: rankA 5, rankB 3 gives
                    // 3.CompareTo(5) = -1, placing a first.
                    return rankB.CompareTo(rankA);
                }
            }

            return String.Compare(a.DisplayName, b.DisplayName, StringComparison.CurrentCulture);
        }
    }
}
