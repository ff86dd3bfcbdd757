// Stand-in for the AntFarm social module's friend screens: AddFriendView, RemoveFriendView, NameEntryView, PlayerChatView and ChallengeMenuView.
using strange.extensions.signal.impl;

namespace AntFarm
{
    public class AddFriendView : ScreenView
    {
        [Inject] public AntFarmSocialModule Module { get; set; }

        public Signal OnInvalidFriendAddedSignal = new Signal();

        protected override void Awake()
        {
            base.Awake();
            OnCloseButtonClickedSignal.AddListener(CloseImmediately);
        }

        /// <summary>
        /// Closes the screen once the friend is added; an unusable name keeps it open.
        /// </summary>
        public FriendRecord AddFriend(string displayName)
        {
            FriendRecord friend = Module.AddFriend(displayName);
            if (friend == null)
            {
                OnInvalidFriendAddedSignal.Dispatch();
            }
            else
            {
                CloseImmediately();
            }
            return friend;
        }
    }

    public class RemoveFriendView : ScreenView
    {
        [Inject] public AntFarmSocialModule Module { get; set; }

        public readonly Signal<FriendRecord> FriendSetSignal = new Signal<FriendRecord>();

        public FriendRecord Friend { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            OnCloseButtonClickedSignal.AddListener(CloseImmediately);
        }

        public void SetFriend(FriendRecord friend)
        {
            Friend = friend;
            FriendSetSignal.Dispatch(friend);
        }

        public void ConfirmRemove()
        {
            Module.RemoveFriend(Friend);
            CloseImmediately();
        }
    }

    public class NameEntryView : ScreenView
    {
        [Inject] public AntFarmSocialModule Module { get; set; }

        public Signal OnInvalidNameEnteredSignal = new Signal();
        public Signal OnDuplicateNameEnteredSignal = new Signal();
        public Signal OnNotConnectedSignal = new Signal();

        public NameEntryResult SubmitName(string name)
        {
            NameEntryResult result = Module.SubmitPersonaName(name);
            switch (result)
            {
                case NameEntryResult.Accepted:
                    CloseImmediately();
                    break;
                case NameEntryResult.Invalid:
                    OnInvalidNameEnteredSignal.Dispatch();
                    break;
                case NameEntryResult.Duplicate:
                    OnDuplicateNameEnteredSignal.Dispatch();
                    break;
                case NameEntryResult.NotConnected:
                    OnNotConnectedSignal.Dispatch();
                    break;
            }
            return result;
        }
    }

    /// <summary>
    /// The chat with one friend; the friend's messages count as read while it is open.
    /// </summary>
    public class PlayerChatView : ScreenView
    {
        [Inject] public AntFarmSocialModule Module { get; set; }
        [Inject] public OnChatUnreadMessageCountChangedSignal OnChatUnreadMessageCountChangedSignal { get; set; }

        public readonly Signal<ChatMessage> IncomingMessageSignal = new Signal<ChatMessage>();
        public readonly Signal<ChatMessage> OutgoingMessageSignal = new Signal<ChatMessage>();

        public FriendRecord Friend { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            OnCloseButtonClickedSignal.AddListener(CloseImmediately);
            OnChatUnreadMessageCountChangedSignal.AddListener(HandleUnreadCountChanged);
        }

        protected override void OnDestroy()
        {
            OnChatUnreadMessageCountChangedSignal.RemoveListener(HandleUnreadCountChanged);
            base.OnDestroy();
        }

        public void SetFriend(FriendRecord friend)
        {
            Friend = friend;
            Module.MarkChatRead(friend);
        }

        public void SendChatMessage(string text)
        {
            OutgoingMessageSignal.Dispatch(Module.SendChatMessage(Friend, text));
        }

        private void HandleUnreadCountChanged(ChatLog log)
        {
            if (Friend != null && log.PersonaId == Friend.PersonaId && log.UnreadCount > 0)
            {
                IncomingMessageSignal.Dispatch(log.Messages[log.Messages.Count - 1]);
                Module.MarkChatRead(Friend);
            }
        }
    }

    public class ChallengeMenuView : ScreenView
    {
        [Inject] public ChallengeManager ChallengeManager { get; set; }

        public readonly Signal<FriendRecord> FriendSetSignal = new Signal<FriendRecord>();
        public readonly Signal ChallengeSentSignal = new Signal();

        public FriendRecord Friend { get; private set; }
        public string PlayerMetadata { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            OnCloseButtonClickedSignal.AddListener(CloseImmediately);
        }

        public void SetFriend(FriendRecord friend)
        {
            Friend = friend;
            FriendSetSignal.Dispatch(friend);
        }

        public void SetPlayerMetadata(string metadata)
        {
            PlayerMetadata = metadata;
        }

        /// <summary>
        /// Sends the challenge unless the game blocks it or denies this opponent.
        /// </summary>
        public bool SendChallenge()
        {
            if (!ChallengeManager.SendChallenge(Friend, PlayerMetadata))
            {
                return false;
            }
            ChallengeSentSignal.Dispatch();
            CloseImmediately();
            return true;
        }
    }
}
