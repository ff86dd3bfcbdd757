// Stand-in for NimbleBridge_NexusService, the Nimble SDK's account bridge: no outside account (Facebook, Game Center, Google) is logged in.
using System.Collections.Generic;

public class NimbleBridge_NexusService
{
    private static readonly NimbleBridge_NexusService Instance = new NimbleBridge_NexusService();

    // The outside accounts logged in, by authenticator: their user ids.
    private readonly Dictionary<string, string> LoggedIn = new Dictionary<string, string>();

    public static NimbleBridge_NexusService GetComponent()
    {
        return Instance;
    }

    public List<string> GetLoggedInAuthenticators()
    {
        return new List<string>(LoggedIn.Keys);
    }

    /// <summary>The user id of the account logged in through the authenticator; null when none is.</summary>
    public string GetAuthenticatorUserId(string authenticator)
    {
        string id;
        return LoggedIn.TryGetValue(authenticator, out id) ? id : null;
    }
}
