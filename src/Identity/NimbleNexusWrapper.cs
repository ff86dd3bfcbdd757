/*
 * Every member except IsError fetches the NexusService component anew on each call and passes
 * arguments, callbacks and results through unchanged.
 */
using NimbleBridge;

namespace BravoNor.Identity
{
    /// <summary>
    /// Passes each call on to the Nimble account service.
    /// </summary>
    public class NimbleNexusWrapper : NimbleNexus
    {
        public Error Initialize(string anonymousSecretKey, NexusService.PersonaConflictCallback callback)
        {
            return NexusService.GetComponent().Initialize(anonymousSecretKey, callback);
        }

        public void RequestPersona(NexusService.PersonaCallback callback)
        {
            NexusService.GetComponent().RequestPersona(callback);
        }

        public NexusPersona GetPersona()
        {
            return NexusService.GetComponent().GetPersona();
        }

        /// <summary>
        /// Only the presence of an error counts: any non-null Error is a failure, whatever it
        /// holds, and NimbleIdentityFinderService uses this to tell a failed persona answer from a
        /// good one.
        /// </summary>
        public bool IsError(Error error)
        {
            return error != null;
        }

        public NexusService.StatusInfo GetStatusInfo()
        {
            return NexusService.GetComponent().GetStatusInfo();
        }

        public string GetAccessToken()
        {
            return NexusService.GetComponent().GetAccessToken();
        }

        /// <summary>
        /// Returns the listener the service hands back, and the caller is left to keep it.
        /// </summary>
        public NexusService.StatusUpdateListener AddStatusUpdateListener(NexusService.StatusUpdateCallback callback)
        {
            return NexusService.GetComponent().AddStatusUpdateListener(callback);
        }

        public string GetDisplayName()
        {
            return NexusService.GetComponent().GetDisplayName();
        }

        public void GetPersonaForDisplayName(string displayName, NexusService.PersonaListCallback callback)
        {
            NexusService.GetComponent().GetPersonaForDisplayName(displayName, callback);
        }
    }
}
