using strange.extensions.signal.impl;

namespace BravoNor.Tutorial
{
    /// <summary>
    /// A tutorial to show over the screen named BaseScreenName; OnTutorialDismissed is dispatched
    /// when the player dismisses it, or at once when it is not shown.
    /// </summary>
    public class TutorialRequest
    {
        public string BaseScreenName;
        public TutorialTrigger TutorialTrigger;
        public Signal OnTutorialDismissed = new Signal();
    }
}
