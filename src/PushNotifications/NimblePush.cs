/*
 * Starts NimbleBridge push with a user alias, a date of birth given as a double, sandbox and send
 * flags, and four PushTNG callbacks.
 */
using NimbleBridge;

namespace BravoNor.PushNotifications
{
    public interface NimblePush
    {
        void Start(
            string userAlias,
            double dateOfBirth,
            bool sandbox,
            bool sendNotifications,
            PushTNG.OnRegistrationSuccessDelegate registrationSuccessDelegate,
            PushTNG.OnConnectionErrorDelegate connectionErrorDelegate,
            PushTNG.OnTrackingSuccessDelegate trackingSuccessDelegate,
            PushTNG.OnGetInAppSuccessDelegate getInAppSuccessDelegate);
    }
}
