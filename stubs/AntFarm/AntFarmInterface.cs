// Stand-in for AntFarm.AntFarmInterface, the social module's entry component: it is the view of the module's own context, and the game reaches everything in the module through it.
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace AntFarm
{
    public class AntFarmInterface : ContextView
    {
        protected virtual void Awake()
        {
            context = CreateContext();
        }

        protected virtual AntFarmContext CreateContext()
        {
            return new AntFarmContext(this);
        }

        private AntFarmSocialModule Module
        {
            get { return GetInstance<AntFarmSocialModule>(); }
        }

        public T GetInstance<T>()
        {
            return ((AntFarmContext)context).injectionBinder.GetInstance<T>();
        }

        public S GetSignal<S>() where S : Signal
        {
            return GetInstance<S>();
        }

        public S GetSignalWithParam<S, P>() where S : Signal<P>
        {
            return GetInstance<S>();
        }

        public S GetSignalWithParams<S, P1, P2>() where S : Signal<P1, P2>
        {
            return GetInstance<S>();
        }

        public void DispatchSignal<S>() where S : Signal
        {
            GetSignal<S>().Dispatch();
        }

        public void DispatchSignalWithValue<S, V>(V value) where S : Signal<V>
        {
            GetSignalWithParam<S, V>().Dispatch(value);
        }

        public void DispatchSignalWithValues<S, V1, V2>(V1 value1, V2 value2) where S : Signal<V1, V2>
        {
            GetSignalWithParams<S, V1, V2>().Dispatch(value1, value2);
        }

        public bool IsNimbleInitializeInvoked()
        {
            return Module.NimbleInitializeInvoked;
        }

        public bool IsNimbleInitializeFailedWithoutIdentityInvoked()
        {
            return Module.NimbleInitializeFailedWithoutIdentity;
        }

        public bool IsLoggedInToSecondaryAuthenticator()
        {
            return NimbleBridge_NexusService.GetComponent().GetLoggedInAuthenticators().Count > 0;
        }

        public bool HasConflictedIds()
        {
            return Module.ConflictedPersonaIds.Count > 1;
        }

        public bool HasPersonaNameBeenSet()
        {
            return !string.IsNullOrEmpty(GetPersonaName());
        }

        public string GetPersonaName()
        {
            return NimbleBridge.NexusService.GetComponent().GetDisplayName();
        }

        public void CheatResetPersonaName()
        {
            Module.SetPersonaName(string.Empty);
        }

        public int ChatGetUnreadMessageCount()
        {
            return Module.GetUnreadMessageCount();
        }

        public List<FriendRecord> GetFriends()
        {
            return Module.Friends;
        }

        public Signal<FriendRecord> GetFriendAddedSignal()
        {
            return GetInstance<FriendAddedSignal>();
        }

        public Signal<FriendRecord> GetInvitationAddedSignal()
        {
            return GetInstance<InvitationAddedSignal>();
        }

        public ChallengeReadyForPlaySignal GetChallengeReadyForPlaySignal()
        {
            return GetInstance<ChallengeReadyForPlaySignal>();
        }

        public void PresenceAddCustomDefinition(UserPresence presence)
        {
            Module.PresenceDefinitions[presence.StatusID] = presence;
        }
    }
}
