using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// The view of a screen opened with a context object (PrefabListLoadableScreenWithContext):
    /// the context comes injected by its type. OnScreenTransitionCompleteSignal fires once, when the
    /// transition that shows the screen is complete.
    /// </summary>
    public class ScreenView<T> : View
    {
        [Inject]
        public T Context { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public readonly Signal OnScreenTransitionCompleteSignal = new Signal();

        [PostConstruct]
        public void ListenForTransitionComplete()
        {
            ScreenLoader.OnTransitionCompleteSignal.AddOnce(OnScreenTransitionCompleteSignal.Dispatch);
        }

        public T GetContext()
        {
            return Context;
        }

        /// <summary>
        /// The view stands for its screen: listeners of the screen's transition subscribe here.
        /// </summary>
        public ScreenView<T> GetLoadableScreen()
        {
            return this;
        }
    }
}
