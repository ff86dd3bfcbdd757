// Stand-in for the AntFarm social module's data types (friends, chat, presence, challenges, identities) and the callback bundles the game hands it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AntFarm
{
    public class FriendRecord
    {
        public string PersonaId;
        public string DisplayName { get; set; }
        public bool IsAnonymousFriend;
        public string CustomGameMeta;
        public string PresenceStatusId;
        public int UnreadMessages;

        public bool HasUnreadMessages()
        {
            return UnreadMessages > 0;
        }
    }

    public class FriendCachedInformation
    {
        public readonly bool IsCoppaCompliant;

        public FriendCachedInformation(bool isCoppaCompliant)
        {
            IsCoppaCompliant = isCoppaCompliant;
        }
    }

    public class ChatMessage
    {
        public string SenderPersonaId;
        public string Text;
        public DateTime Time;
    }

    /// <summary>
    /// The conversation with one friend; UnreadCount counts the friend's messages not yet seen.
    /// </summary>
    public class ChatLog
    {
        public string PersonaId;
        public readonly List<ChatMessage> Messages = new List<ChatMessage>();
        public int UnreadCount;
    }

    public class UserPresence
    {
        public string StatusID;
        public string LocalizedStatusMessage;
        public bool CanChatToast;
        public bool Challengeable;
        public bool IsOnline;
    }

    public class IdentityData
    {
        public readonly int Index;
        public readonly string PersonaId;
        public readonly long LastPlayed;
        public readonly int CardsCollected;

        public IdentityData(int index, string personaId, long lastPlayed, int cardsCollected)
        {
            Index = index;
            PersonaId = personaId;
            LastPlayed = lastPlayed;
            CardsCollected = cardsCollected;
        }
    }

    public enum ChallengeStatus
    {
        Sent,
        ReadyForPlay
    }

    public class ChallengeState
    {
        public string GameMetadataOpponent;
        public string GameMetadataPlayer;
        public string PersonaID;
        public ChallengeStatus Status;
    }

    public enum FetchSocialDataType
    {
        FriendsAndInvites
    }

    public class ResourceLoaderDelegates
    {
        public Func<string, UnityEngine.Object> loader;
        public Action<string, Action<UnityEngine.Object>> asyncLoader;
        public Func<GameObject, GameObject> instantiator;
    }

    public class LocalizerDelegates
    {
        public Func<string, bool> hasLocalization;
        public Func<string, string> getLocalizedString;
        public Func<DateTime, string, string> getLocalizedDate;
    }

    public class ShowNameEntryScreenResponse
    {
        public Action<int> NameSelectedAction;
    }

    public class CheckNetworkConnectivityResponse
    {
        public Action NetworkConnectedAction;
        public Action NetworkNotConnectedAction;
    }
}
