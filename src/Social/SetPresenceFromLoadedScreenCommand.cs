using strange.extensions.command.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Sets the presence named in the configuration of the screen just loaded.
    /// </summary>
    public class SetPresenceFromLoadedScreenCommand : Command
    {
        [Inject]
        public ScreenRequest LoadedScreen { private get; set; }

        [Inject]
        public SetPresenceStatusSignal SetPresenceStatusSignal { private get; set; }

        public override void Execute()
        {
            if (LoadedScreen.Request.ScreenConfig != null)
            {
                SetPresenceStatusSignal.Dispatch(LoadedScreen.Request.ScreenConfig.Presence);
            }
        }
    }
}
