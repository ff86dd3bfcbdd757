/*
 * Command that starts an asynchronous load of persistent store offers and returns without waiting
 * for the load to finish.
 */
using BravoNor.Application;

namespace BravoNor.Store
{
    public class RequestStoreContentCommand : HeroesCommand
    {
        [Inject]
        public StoreOffersService StoreOffersService { private get; set; }

        public override void Execute()
        {
            StoreOffersService.LoadPersistentStoreOffersAsync();
        }
    }
}
