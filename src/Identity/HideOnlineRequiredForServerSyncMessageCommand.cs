using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Identity
{
    /// <summary>
    /// Takes the online-required server sync overlay off the screen stack.
    /// </summary>
    public class HideOnlineRequiredForServerSyncMessageCommand : HeroesCommand
    {
        [Inject] public ScreenLoader ScreenLoader { get; set; }

        public override void Execute()
        {
            ScreenLoader.PopScreenByName(ShowOnlineRequiredForServerSyncMessageCommand.SCREEN_NAME);
        }
    }
}
