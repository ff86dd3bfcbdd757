// Stand-in for NimbleBridge_PushTNG, the Nimble SDK's push notification bridge: keeps the registration it is sent in memory and answers it registered.
public class NimbleBridge_PushTNG : NimbleBridge.PushTNG
{
    public enum DisabledReason
    {
        USER_SELECTION
    }

    private static readonly NimbleBridge_PushTNG Instance = new NimbleBridge_PushTNG();

    public string UserAlias { get; private set; }
    public double DateOfBirth { get; private set; }
    public bool Sandbox { get; private set; }
    public bool Registered { get; private set; }
    public DisabledReason? Disabled { get; private set; }

    public static NimbleBridge_PushTNG GetComponent()
    {
        return Instance;
    }

    public void Start(string userAlias, double dateOfBirth, bool sandbox, OnRegistrationSuccessDelegate registrationSuccess,
        OnConnectionErrorDelegate connectionError, OnTrackingSuccessDelegate trackingSuccess, OnGetInAppSuccessDelegate getInAppSuccess)
    {
        Register(userAlias, dateOfBirth, sandbox, null);
        registrationSuccess?.Invoke(200, userAlias);
    }

    public void StartDisabled(string userAlias, double dateOfBirth, DisabledReason reason, bool sandbox, OnRegistrationSuccessDelegate registrationSuccess,
        OnConnectionErrorDelegate connectionError, OnTrackingSuccessDelegate trackingSuccess, OnGetInAppSuccessDelegate getInAppSuccess)
    {
        Register(userAlias, dateOfBirth, sandbox, reason);
        registrationSuccess?.Invoke(200, userAlias);
    }

    private void Register(string userAlias, double dateOfBirth, bool sandbox, DisabledReason? disabled)
    {
        UserAlias = userAlias;
        DateOfBirth = dateOfBirth;
        Sandbox = sandbox;
        Disabled = disabled;
        Registered = true;
    }
}
