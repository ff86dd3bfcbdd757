using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Inventory;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// Tells the server the player's packs were opened, so it stops holding them as unopened.
    /// </summary>
    public class ClearAllUnopenedPacksOnServerCommand : HeroesCommand
    {
        [Inject]
        public PlayerInventoryService PlayerInventoryService { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        public override void Execute()
        {
            Retain();
            PlayerInventoryService.MarkPacksOpened(success =>
            {
                Logger.LogDebug(LogChannels.INV, "[ClearAllUnopenedPacksOnServerCommand] Cleared: " + success);
                Release();
            });
        }
    }
}
