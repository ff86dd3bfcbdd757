// Stand-in for NimbleBridge_SynergyIdManager, the Nimble SDK's device (Synergy) id: the id of the anonymous persona once one exists.
public class NimbleBridge_SynergyIdManager
{
    private static readonly NimbleBridge_SynergyIdManager Instance = new NimbleBridge_SynergyIdManager();

    public static NimbleBridge_SynergyIdManager GetComponent()
    {
        return Instance;
    }

    public string GetSynergyId()
    {
        NimbleBridge.NexusPersona persona = NimbleBridge.NexusService.GetComponent().GetPersona();
        return persona == null ? null : persona.PersonaId;
    }
}
