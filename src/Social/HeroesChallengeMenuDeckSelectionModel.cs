/*
 * Holds the chosen faction and one deck id per faction for the challenge menu. ToString prints
 * both factions' ids and puts an empty string in place of a missing key, so logging a partly
 * filled model does not throw.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Social
{
    public class HeroesChallengeMenuDeckSelectionModel
    {
        public FactionType SelectedFaction;
        /// <summary>
        /// Keyed by faction. The commit command indexes it by SelectedFaction, so that key must
        /// exist before committing.
        /// </summary>
        public Dictionary<FactionType, string> SelectedDeckIds = new Dictionary<FactionType, string>();

        public override string ToString()
        {
            return string.Format("HeroesChallengeMenuDeckSelectionModel (SelectedFaction: {0}, SelectedDeckIds[Plants]: {1}, SelectedDeckIds[Zombies]: {2})",
                SelectedFaction,
                SelectedDeckIds.ContainsKey(FactionType.Plants) ? SelectedDeckIds[FactionType.Plants] : string.Empty,
                SelectedDeckIds.ContainsKey(FactionType.Zombies) ? SelectedDeckIds[FactionType.Zombies] : string.Empty
            );
        }
    }
}
