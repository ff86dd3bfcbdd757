using System;
using BravoNor.Engine;
using BravoNor.LocalDataStore;

namespace BravoNor.PVP
{
    /// <summary>
    /// Keeps the faction last chosen for PvP in the local data.
    /// </summary>
    public class PvpSelectionPersister
    {
        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }

        /// <summary>
        /// Takes the faction's name ("Plants", "Zombies").
        /// </summary>
        public void PersistFaction(string faction)
        {
            LocalDataProvider.GetLocalData().PvpFaction = (FactionType)Enum.Parse(typeof(FactionType), faction);
            LocalDataProvider.PersistLocalData();
        }

        public void ResetSelections()
        {
            LocalDataProvider.GetLocalData().PvpFaction = FactionType.Plants;
            LocalDataProvider.PersistLocalData();
        }
    }
}
