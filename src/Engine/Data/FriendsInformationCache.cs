using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// What is known of each friend, by persona id, kept between sessions.
    /// </summary>
    [Serializable]
    public class FriendsInformationCache
    {
        public Dictionary<string, FriendInformation> FriendInfo;
    }
}
