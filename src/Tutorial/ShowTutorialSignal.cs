/*
 * A signal whose one payload is a TutorialRequest.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Tutorial
{
    public class ShowTutorialSignal : Signal<TutorialRequest>
    {
    }
}
