using BravoNor.Application;
using BravoNor.Purchasing;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// Shows every pack the player has not opened yet, from the inventory and from this device.
    /// </summary>
    public class InitializePackOpeningSceneFromPlayerInventoryCommand : HeroesCommand
    {
        [Inject]
        public UnopenedPacksService UnopenedPacksService { private get; set; }
        [Inject]
        public ShowPackOpeningScreenSignal ShowPackOpeningScreenSignal { private get; set; }

        public override void Execute()
        {
            ShowPackOpeningScreenSignal.Dispatch(new PackOpeningScreenConfig { Packs = UnopenedPacksService.GetPacksToOpen() });
        }
    }
}
