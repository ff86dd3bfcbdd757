// Stand-in for NimbleBridge.NexusPersona: one persona of the Nimble account service.
namespace NimbleBridge
{
    public class NexusPersona
    {
        public string PersonaId;
        public string DisplayName;
    }
}
