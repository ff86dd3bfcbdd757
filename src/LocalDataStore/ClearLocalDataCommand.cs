/*
 * Has LocalDataProvider reset its data and write the reset state back to storage.
 */
using BravoNor.Application;

namespace BravoNor.LocalDataStore
{
    public class ClearLocalDataCommand : HeroesCommand
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public override void Execute()
        {
            LocalDataProvider.ResetAndPersistLocalData();
        }
    }
}
