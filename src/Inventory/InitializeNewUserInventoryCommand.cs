/*
 * Gives a new player the two starting heroes, their initial cards and a first seen hero, all
 * through signals and the local data store.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.LocalDataStore;

namespace BravoNor.Inventory
{
    public class InitializeNewUserInventoryCommand : TimedCommand
    {
        [Inject] public AddHeroesToLocalPlayerInventorySignal AddHeroesToLocalPlayerInventorySignal { private get; set; }
        [Inject] public AddUnownedInitialCardsForHeroSignal AddUnownedInitialCardsForHeroSignal { private get; set; }
        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }

        protected override void OnExecute()
        {
            AddInitialInventory();
        }

        private void AddInitialInventory()
        {
            List<string> heroIds = new List<string>
            {
                "Penelopea",
                "CptBrainz"
            };
            // Heroes are added before their cards are requested; each hero gets its own card
            // dispatch, so the two ids here give two dispatches.
            AddHeroesToLocalPlayerInventorySignal.Dispatch(heroIds);
            
            for (int i = 0; i < heroIds.Count; i++)
            {
                AddUnownedInitialCardsForHeroSignal.Dispatch(heroIds[i], (Dictionary<int, int> cardsConsumed) =>
                {
                });    
            }
            
            // Marks only Penelopea as seen and writes the local data at once. Both ids match
            // PlayerInventoryUtility's default plant and zombie heroes.
            LocalData localData = LocalDataProvider.GetLocalData();
            localData.SeenHeroes.Add("Penelopea");
            LocalDataProvider.PersistLocalData();
        }
    }
}
