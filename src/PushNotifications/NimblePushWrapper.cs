/*
 * Adapts the push bridge component to the NimblePush interface, fetching the component once at
 * construction and reusing it for every start.
 */
namespace BravoNor.PushNotifications {
    public class NimblePushWrapper : NimblePush {
        private readonly NimbleBridge_PushTNG NimbleBridgePushTng;
        
        public NimblePushWrapper() {
            NimbleBridgePushTng = NimbleBridge_PushTNG.GetComponent();
        }

        public void Start(string userAlias, double dateOfBirth, bool sandbox, bool sendNotifications, 
            NimbleBridge_PushTNG.OnRegistrationSuccessDelegate registrationSuccessDelegate,
            NimbleBridge_PushTNG.OnConnectionErrorDelegate connectionErrorDelegate,
            NimbleBridge_PushTNG.OnTrackingSuccessDelegate trackingSuccessDelegate,
            NimbleBridge_PushTNG.OnGetInAppSuccessDelegate
                getInAppSuccessDelegate) {
            // Registration happens either way. With notifications off, the bridge starts in
            // disabled mode with user selection as the reason. It still receives the alias, birth
            // date, sandbox flag and all four callbacks.
            if (sendNotifications) {
                NimbleBridgePushTng.Start(userAlias, dateOfBirth, sandbox, registrationSuccessDelegate,
                    connectionErrorDelegate, trackingSuccessDelegate, getInAppSuccessDelegate);
            } else {
                NimbleBridgePushTng.StartDisabled(userAlias, dateOfBirth, NimbleBridge_PushTNG.DisabledReason.USER_SELECTION, sandbox, registrationSuccessDelegate,
                    connectionErrorDelegate, trackingSuccessDelegate, getInAppSuccessDelegate);
            }
        }
    }
}
