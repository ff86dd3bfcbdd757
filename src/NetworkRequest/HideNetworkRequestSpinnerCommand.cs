using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.NetworkRequest
{
    /// <summary>
    /// Takes the network request spinner off the screen stack when it is the top screen.
    /// </summary>
    public class HideNetworkRequestSpinnerCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public override void Execute()
        {
            ScreenRequest top = ScreenLoader.GetTopScreen();
            if (top != null && top.Name == ScreenName.NETWORK_REQUEST_SPINNER)
            {
                ScreenLoader.PopScreen();
            }
        }
    }
}
