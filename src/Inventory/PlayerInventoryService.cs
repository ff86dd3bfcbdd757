using System;

namespace BravoNor.Inventory
{
    public interface PlayerInventoryService
    {
        /// <summary>
        /// Runs asynchronously; the bool reports success.
        /// </summary>
        void MarkPacksOpened(Action<bool> onCompletion);
    }
}
