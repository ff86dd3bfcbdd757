/*
 * Routes telemetry events, named by an underscore-separated string, to two trackers: UIBehavior
 * events start or complete UI progress tracking, and User events forward one user data value.
 * ProcessTelemetryEvent picks the event family by a substring match on the whole name and picks
 * the action by the part after the first underscore. Each action reads its parameter from
 * eventParams under a fixed key. Entry-source and type strings are mapped to enums, and
 * unrecognised text falls back to Unknown or InvalidType.
 */
using System.Collections.Generic;
using BravoNor.CopernicusEvents;
using strange.extensions.context.api;

namespace BravoNor.Social
{
    
    public class SocialTelemetryService
    {
        private const string TYPE_OF_UIBEHAVIOR_EVENT = "UIBehavior";
        private const string UIBEHAVIOR_START_EVENT = "Start";
        private const string UIBEHAVIOR_COMPLETE_EVENT = "Complete";
        
        private const string TELEMETRY_UIBEHAVIOR_ENTRY_SOURCE = "EntrySource";
        private const string TELEMETRY_UIBEHAVIOR_TYPE = "Type";
        private const string TELEMETRY_UIBEHAVIOR_SUBTYPE = "Subtype";

        private const string TYPE_USER_EVENT = "User";
        private const string TELEMETRY_USER_FBID = "FBID";
        private const string TELEMETRY_USER_FB_FRIENDS = "FBFriends";
        private const string TELEMETRY_USER_INGAME_FRIENDS = "InGameFriends";

        private const char UNDERSCORE_DELIMITER = '_';

        [Inject]
        public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }

        [Inject]
        public CopernicusSocialUserTracker CopernicusSocialUserTracker { private get; set; }

        public void ProcessTelemetryEvent(string eventType, Dictionary<string, string> eventParams)
        {
            // The second part selects the action: "UIBehavior_Start" splits to ["UIBehavior",
            // "Start"]. A name with no underscore has no [1] element, so the indexing below
            // throws.
            string[] eventNameParts = eventType.Split(UNDERSCORE_DELIMITER);
            
            // UIBehavior is tested first, so a name containing both substrings is handled as a
            // UIBehavior event. Names matching neither family are ignored.
            if (eventType.Contains(TYPE_OF_UIBEHAVIOR_EVENT))
            {
                ProcessUIBehaviorTelemetryEvent(eventNameParts[1], eventParams);
            }
            else if(eventType.Contains(TYPE_USER_EVENT))
            {
                ProcessUserTelemetryEvent(eventNameParts[1], eventParams);
            }
        }
        
        /// <summary>
        /// Start needs both the EntrySource and Type keys, and Complete needs the Subtype key. A
        /// missing key throws from the Dictionary indexer, and any other action string does
        /// nothing.
        /// </summary>
        private void ProcessUIBehaviorTelemetryEvent(string eventType, Dictionary<string, string> eventParams)
        {
            switch (eventType)
            {
                case UIBEHAVIOR_START_EVENT:
                    StartUIBehaviorTracking(eventParams[TELEMETRY_UIBEHAVIOR_ENTRY_SOURCE],
                        eventParams[TELEMETRY_UIBEHAVIOR_TYPE]);
                    break;
                case UIBEHAVIOR_COMPLETE_EVENT:
                    CompleteUIBehaviorTracking(
                        eventParams[TELEMETRY_UIBEHAVIOR_SUBTYPE]);
                    break;
            }
        }
        
        /// <summary>
        /// The action string is also the parameter key and the data name. For example,
        /// "User_FBFriends" forwards ("FBFriends", eventParams["FBFriends"]). Unrecognised actions
        /// are ignored.
        /// </summary>
        private void ProcessUserTelemetryEvent(string eventType, Dictionary<string, string> eventParams)
        {
            switch (eventType)
            {
                case TELEMETRY_USER_FBID:
                    CopernicusSocialUserTracker.AddUserDataAndDispatch(TELEMETRY_USER_FBID,  eventParams[TELEMETRY_USER_FBID]);
                    break;
                case TELEMETRY_USER_FB_FRIENDS:
                    CopernicusSocialUserTracker.AddUserDataAndDispatch(TELEMETRY_USER_FB_FRIENDS, eventParams[TELEMETRY_USER_FB_FRIENDS]);
                    break;
                case TELEMETRY_USER_INGAME_FRIENDS:
                    CopernicusSocialUserTracker.AddUserDataAndDispatch(TELEMETRY_USER_INGAME_FRIENDS, eventParams[TELEMETRY_USER_INGAME_FRIENDS]);
                    break;
                
            }
        }

        /// <summary>
        /// Converts both raw strings to enums before starting, so unknown text still starts
        /// tracking, with the Unknown or InvalidType value.
        /// </summary>
        private void StartUIBehaviorTracking(string entrySource, string type)
        {
            var uiBehaviorEntrySource = GetUIBehaviorEntrySource(entrySource);
            var uiBehaviorType = GetUIBehaviorType(type);
            
            UIBehaviorProgressTracker.StartTracking(uiBehaviorEntrySource,  uiBehaviorType);
        }
        
        /// <summary>
        /// resetTracker defaults to true, and the only caller here omits it, so every completion
        /// from this class asks the tracker to reset.
        /// </summary>
        private void CompleteUIBehaviorTracking(string subtype, bool resetTracker = true)
        {
            UIBehaviorProgressTracker.CompleteEvent(subtype, resetTracker);
        }
        
        /// <summary>
        /// Exact, case-sensitive match; any other string, including null or a differently cased
        /// name, maps to Unknown.
        /// </summary>
        private UIBehaviorEntrySource GetUIBehaviorEntrySource(string entrySource)
        {
            switch (entrySource)
            {
                case "ReturningPlayer":
                    return UIBehaviorEntrySource.ReturningPlayer;
                case "Settings":
                    return UIBehaviorEntrySource.Settings;
                case "FriendsList":
                    return UIBehaviorEntrySource.FriendsList;
                case "GameCenterLogin":
                    return UIBehaviorEntrySource.GameCenterLogin;
                default:
                    return UIBehaviorEntrySource.Unknown;
            }
        }
        
        /// <summary>
        /// Same rule as the entry source: only the two exact names are recognised, and anything
        /// else, null included, becomes InvalidType.
        /// </summary>
        private UIBehaviorType GetUIBehaviorType(string type)
        {
            switch (type)
            {
                case "ProfileReconClick":
                    return UIBehaviorType.ProfileReconClick;
                case "ProfileReconConfirm":
                    return UIBehaviorType.ProfileReconConfirm;
                default:
                    return UIBehaviorType.InvalidType;
            }
        }
    }
}
