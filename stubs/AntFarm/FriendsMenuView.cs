// Stand-in for AntFarm.FriendsMenuView, the friends list screen: one entry per friend, in the order of the sort comparer the game sets.
using System.Collections.Generic;
using UnityEngine;

namespace AntFarm
{
    public class FriendsMenuView : ScreenView
    {
        [Inject] public AntFarmSocialModule Module { get; set; }
        [Inject] public IScreenLoader ScreenLoader { get; set; }

        public SortComparerBase SortComparer;

        private readonly List<FriendEntryView> Entries = new List<FriendEntryView>();

        protected override void Awake()
        {
            base.Awake();
            OnCloseButtonClickedSignal.AddListener(CloseImmediately);
            Refresh();
        }

        public void Refresh()
        {
            foreach (FriendEntryView entry in Entries)
            {
                Transform item = entry.transform;
                while (item.parent != null && item.parent != transform)
                {
                    item = item.parent;
                }
                Destroy(item.gameObject);
            }
            Entries.Clear();
            List<FriendRecord> friends = new List<FriendRecord>(Module.Friends);
            if (SortComparer != null)
            {
                friends.Sort(SortComparer);
            }
            foreach (FriendRecord friend in friends)
            {
                FriendEntryView entry = ScreenLoader.LoadView<FriendEntryView>(AntFarmSocialModule.PREFAB_FOLDER + "FriendEntry", gameObject);
                if (entry != null)
                {
                    entry.SetFriend(friend);
                    Entries.Add(entry);
                }
            }
        }

        public List<FriendEntryView> GetEntries()
        {
            return new List<FriendEntryView>(Entries);
        }

        public AddFriendView OpenAddFriend()
        {
            return ScreenLoader.LoadView<AddFriendView>(AntFarmSocialModule.PREFAB_FOLDER + "AddFriend", null);
        }
    }
}
