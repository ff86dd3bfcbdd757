/*
 * Puts an interface over calls typed by NimbleBridge's NexusService. Initialize takes a key and a
 * persona conflict callback and returns an Error, which IsError tests. The other members request
 * and look up personas, and read the display name, status info and access token.
 * AddStatusUpdateListener returns the listener it registers.
 */
using NimbleBridge;
using UnityEngine;

namespace BravoNor.Identity
{
    public interface NimbleNexus
    {
        Error Initialize(string anonymousSecretKey, NexusService.PersonaConflictCallback callback);

        void RequestPersona(NexusService.PersonaCallback callback);

        NexusPersona GetPersona();

        bool IsError(Error error);

        NexusService.StatusInfo GetStatusInfo();

        string GetAccessToken();

        NexusService.StatusUpdateListener AddStatusUpdateListener(NexusService.StatusUpdateCallback callback);

        string GetDisplayName();

        void GetPersonaForDisplayName(string displayName, NexusService.PersonaListCallback callback);
    }
}
