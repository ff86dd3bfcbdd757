// Stand-in for LanroNix.DraperClient.DraperNativeCanvasAdProvider, the Draper SDK's native-ad view: the delegate it hands an ad's click action to, and its own handling of the actions the game leaves to it, which are kept in memory (no URL is opened).
using System.Collections;
using System.Collections.Generic;

namespace LanroNix.DraperClient
{
    public class DraperNativeCanvasAdProvider
    {
        public delegate void HandleActionDelegate(Hashtable payload, bool actionNeedsHandling);

        public readonly List<Hashtable> HandledActions = new List<Hashtable>();

        public void DoAction(Hashtable payload, bool actionNeedsHandling)
        {
            if (actionNeedsHandling)
            {
                HandledActions.Add(payload);
            }
        }
    }
}
