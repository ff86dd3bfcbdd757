// Stand-in for NimbleBridge_ApplicationEnvironment, the Nimble SDK's application-environment component: there is no age-compliance service here, so the compliance stays 0 (not known).
public class NimbleBridge_ApplicationEnvironment
{
    private static readonly NimbleBridge_ApplicationEnvironment Component = new NimbleBridge_ApplicationEnvironment();

    public static NimbleBridge_ApplicationEnvironment GetComponent()
    {
        return Component;
    }

    public void RefreshAgeCompliance()
    {
    }

    public int GetAgeCompliance()
    {
        return 0;
    }
}
