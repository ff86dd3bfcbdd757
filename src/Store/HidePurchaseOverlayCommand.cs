/*
 * Pops the top screen only when it is the purchase overlay; otherwise the command does nothing.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Store
{
    public class HidePurchaseOverlayCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public override void Execute()
        {
            string topScreenName = ScreenLoader.GetTopScreen().Name;

            if ("PurchaseOverlay" == topScreenName)
            {
                ScreenLoader.PopScreen();
            }
        }
    }
}
