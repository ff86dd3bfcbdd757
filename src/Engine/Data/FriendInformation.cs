/*
 * A per-friend record holding one flag, IsCoppaCompliant, kept in FriendsInformationCache.
 */
using System;

namespace BravoNor.Engine.Data
{
    [Serializable]
    public class FriendInformation
    {
        public bool IsCoppaCompliant;
    }
}
