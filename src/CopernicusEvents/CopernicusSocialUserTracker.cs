/*
 * Collects three named user values that may arrive in any order and, once all are present, builds
 * a CopernicusSocialUserEvent and dispatches it through the injected signal. Values are held
 * loosely typed in a dictionary keyed by the names in RequiredDataTypes. The dictionary is cleared
 * before each dispatch, so every event needs all three values supplied again.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.CopernicusEvents
{
    public class CopernicusSocialUserTracker
    {
        [Inject]
        public SendCopernicusSocialUserSignal SendCopernicusSocialUserSignal { private get; set; }

        private readonly Dictionary<string, object> UserDataDict = new Dictionary<string, object>();
        private readonly string[] RequiredDataTypes = { "FBID", "FBFriends", "InGameFriends" };
			
        public void AddUserDataAndDispatch(string userDataType, object userDataValue)
        {
            // A type supplied twice keeps only its latest value, so a late update replaces an
            // earlier one before dispatch.
            if (!UserDataDict.ContainsKey(userDataType))
            {
                UserDataDict.Add(userDataType, userDataValue);
            }
            else
            {
                UserDataDict[userDataType] = userDataValue;
            }

            if (IsReadyForDispatch())
            {
                SendCopernicusEvent();
            }
        }

        private void SendCopernicusEvent()
        {
            // Convert.ToInt32 accepts a boxed number or a numeric string; a value it cannot
            // convert throws here, before the dictionary is cleared.
            CopernicusSocialUserEvent socialUserEvent = new CopernicusSocialUserEvent
            {
                FbId = UserDataDict["FBID"].ToString(),
                FbFriends = Convert.ToInt32(UserDataDict["FBFriends"]),
                InGameFriends = Convert.ToInt32(UserDataDict["InGameFriends"])
            };

            // Clearing before Dispatch means a listener that calls back into
            // AddUserDataAndDispatch starts a fresh collection.
            UserDataDict.Clear();
            SendCopernicusSocialUserSignal.Dispatch(socialUserEvent);
        }

        private bool IsReadyForDispatch()
        {
            bool isReady = true;

            foreach (var dataType in RequiredDataTypes)
            {
                isReady &= UserDataDict.ContainsKey(dataType);
            }

            return isReady;
        }
    }
}
