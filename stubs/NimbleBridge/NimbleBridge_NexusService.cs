// Stand-in for NimbleBridge_NexusService, the Nimble SDK's account bridge: no outside account (Facebook, Game Center, Google) is logged in.
using System.Collections.Generic;

public class NimbleBridge_NexusService
{
    private static readonly NimbleBridge_NexusService Instance = new NimbleBridge_NexusService();

    public static NimbleBridge_NexusService GetComponent()
    {
        return Instance;
    }

    public List<string> GetLoggedInAuthenticators()
    {
        return new List<string>();
    }
}
