using System;

namespace BravoNor.Common
{
    /// <summary>
    /// The id of the current play session. The first session of a run is the app launch; every
    /// later one comes from the app returning to the foreground.
    /// </summary>
    public class HeroesSessionInfoProvider : SessionInfoProvider
    {
        private const string LAUNCH = "Standard";
        private const string FOREGROUND = "Foreground";

        private string SessionId = string.Empty;
        private int SessionCount;

        public void GenerateNewSessionID()
        {
            SessionId = Guid.NewGuid().ToString();
            SessionCount++;
        }

        public string GetSessionID()
        {
            return SessionId;
        }

        public string GetLaunchType()
        {
            return SessionCount > 1 ? FOREGROUND : LAUNCH;
        }
    }
}
