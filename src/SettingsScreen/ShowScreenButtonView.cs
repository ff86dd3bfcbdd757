/*
 * Button view that asks for an overlay screen by dispatching ShowScreenSignal with its prefab
 * path. It then ignores further presses until the injected ScreenIsVisibleSignal fires and
 * re-enables it.
 */
namespace BravoNor.SettingsScreen
{
    using UI;
    using strange.extensions.mediation.impl;
    using strange.extensions.signal.impl;

    /// <summary>
    /// Carries the prefab path of the screen to show.
    /// </summary>
    public class ShowScreenSignal : Signal<string>
    {

    }

    // This is a signal rather than just using the callback in loadable screen
    // As we need to execute the command contained in the screen
    public class ScreenIsVisibleSignal : Signal
    {
    }

    public class ShowScreenButtonView : View
    {
        public string PrefabLocation;
        /// <summary>
        /// Set after a press and cleared when ScreenIsVisibleSignal fires, which blocks repeated
        /// taps while a screen loads.
        /// </summary>
        private bool InteractionDisabled;
        
        [Inject] 
        public ShowScreenSignal ShowScreenSignal { get; set; }
        
        [Inject]
        public ScreenIsVisibleSignal ScreenIsVisibleSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            ScreenIsVisibleSignal.AddListener(HandleIsVisible);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ScreenIsVisibleSignal.RemoveListener(HandleIsVisible);
        }

        public void HandleButtonPress()
        {
            if (InteractionDisabled)
            {
                return;
            }
            ShowScreenSignal.Dispatch(PrefabLocation);
            // Set only after the dispatch, so the press that triggers the signal still goes
            // through.
            InteractionDisabled = true;
        }

        private void HandleIsVisible()
        {
            InteractionDisabled = false;
        }

        public void SetInteractionDisabled(bool disable)
        {
            InteractionDisabled = disable;
        }
    }
}
