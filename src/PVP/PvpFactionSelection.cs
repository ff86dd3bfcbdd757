/*
 * Holds the faction most recently chosen on the PvP faction select screen.
 */
using BravoNor.Engine;

namespace BravoNor.PVP {
    
    public class PvpFactionSelection {
        public FactionType SelectedFaction { get; set; }
    }
}
