// Stand-in for NimbleBridge.NexusService, the Nimble SDK's account (persona) service: signed out of every account, it holds the device's anonymous persona in memory.
using System;
using System.Collections.Generic;

namespace NimbleBridge
{
    public class NexusService
    {
        public delegate void PersonaConflictCallback(string[] conflictedPersonaIds);
        public delegate void PersonaCallback(NexusPersona persona, Error error);
        public delegate void PersonaListCallback(List<NexusPersona> personas, Error error);
        public delegate void StatusUpdateCallback(StatusInfo statusInfo);

        public class StatusInfo
        {
            public bool LoggedIn;
        }

        public class StatusUpdateListener
        {
            public StatusUpdateCallback Callback;
        }

        private static NexusService Instance;

        private NexusPersona Persona;
        private string AccessToken;
        private readonly List<StatusUpdateListener> Listeners = new List<StatusUpdateListener>();

        public static NexusService GetComponent()
        {
            return Instance ?? (Instance = new NexusService());
        }

        /// <summary>
        /// Creates the anonymous persona and its access token on first use. Returns null: no error.
        /// </summary>
        public Error Initialize(string anonymousSecretKey, PersonaConflictCallback callback)
        {
            if (Persona == null)
            {
                Persona = new NexusPersona { PersonaId = Guid.NewGuid().ToString("N"), DisplayName = string.Empty };
                AccessToken = Guid.NewGuid().ToString("N");
                foreach (StatusUpdateListener listener in Listeners.ToArray())
                {
                    listener.Callback(GetStatusInfo());
                }
            }
            return null;
        }

        public void RequestPersona(PersonaCallback callback)
        {
            Initialize(null, null);
            callback(Persona, null);
        }

        public NexusPersona GetPersona()
        {
            return Persona;
        }

        public StatusInfo GetStatusInfo()
        {
            return new StatusInfo { LoggedIn = Persona != null };
        }

        public string GetAccessToken()
        {
            return AccessToken;
        }

        public StatusUpdateListener AddStatusUpdateListener(StatusUpdateCallback callback)
        {
            StatusUpdateListener listener = new StatusUpdateListener { Callback = callback };
            Listeners.Add(listener);
            return listener;
        }

        public string GetDisplayName()
        {
            return Persona == null ? string.Empty : Persona.DisplayName;
        }

        /// <summary>
        /// Only this device's persona is known here.
        /// </summary>
        public void GetPersonaForDisplayName(string displayName, PersonaListCallback callback)
        {
            List<NexusPersona> found = new List<NexusPersona>();
            if (Persona != null && !string.IsNullOrEmpty(displayName) && Persona.DisplayName == displayName)
            {
                found.Add(Persona);
            }
            callback(found, null);
        }
    }
}
