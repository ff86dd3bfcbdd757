// Stand-in for NimbleBridge_SynergyEnvironment, the Nimble SDK's Synergy environment component: the device and Synergy ids are made once per run, as the service would hand them out.
using System;

public class NimbleBridge_SynergyEnvironment
{
    private static readonly NimbleBridge_SynergyEnvironment Component = new NimbleBridge_SynergyEnvironment();

    private readonly string EaDeviceId = Guid.NewGuid().ToString("N");
    private readonly string SynergyId = Guid.NewGuid().ToString("N");

    public static NimbleBridge_SynergyEnvironment GetComponent()
    {
        return Component;
    }

    public string GetEADeviceID()
    {
        return EaDeviceId;
    }

    public string GetSynergyID()
    {
        return SynergyId;
    }
}
