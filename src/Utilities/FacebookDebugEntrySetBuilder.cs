using BravoNor.Common;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Shows whether the player is connected to Facebook and under which id.
    /// </summary>
    public class FacebookDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public FacebookInfoProvider FacebookInfoProvider { private get; set; }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            bool connected = FacebookInfoProvider.IsFacebookConnected();
            entrySet.AddInfoEntry("Facebook/Connected: " + connected);
            if (connected)
            {
                entrySet.AddInfoEntry("Facebook/Id: " + FacebookInfoProvider.GetFacebookId());
            }
        }
    }
}
