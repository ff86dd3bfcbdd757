/*
 * Reports a team editor UI behavior event, inferring where the player came from by looking at
 * which screens are visible. It gathers the name of the visible screen on each active layer into a
 * set, derives an entry source and a faction subtype from that set, and dispatches the event with
 * zero engaged time. Screen names are matched as exact strings, so a renamed screen changes the
 * reported source to Unknown.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.PVP;
using System.Collections.Generic;

namespace BravoNor.CopernicusEvents
{
    public class ReportTeamEditorEnteredForMetricsCommand : HeroesCommand
    {
        private const string PLANT_FACTION_SUBTYPE = "Plant";
        private const string ZOMBIE_FACTION_SUBTYPE = "Zombie";

        [Inject]
        public ReportUIBehaviorTelemetrySignal ReportUIBehaviorTelemetrySignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PvpFactionSelection PvpFactionSelection { private get; set; }

        public override void Execute()
        {
            var visibleScreenNames = GetVisibleScreenNames();

            var uiBehaviorEvent = new CopernicusUIBehaviorEvent
            {
                EntrySource = GetEntrySource(visibleScreenNames),
                Type = UIBehaviorType.TeamEditor,
                Subtype = GetUIBehaviorSubType(visibleScreenNames),
                TimeEngaged = 0,
            };

            ReportUIBehaviorTelemetrySignal.Dispatch(uiBehaviorEvent);
        }

        /// <summary>
        /// Checks are ordered and the first match wins: with both a progression screen and
        /// CollectionScreen visible, the source is PvE.
        /// </summary>
        private UIBehaviorEntrySource GetEntrySource(HashSet<string> visibleScreenNames)
        {
            if (visibleScreenNames.Contains("PlantProgression") || visibleScreenNames.Contains("ZombieProgression"))
            {
                return UIBehaviorEntrySource.PvE;
            }
            else if (visibleScreenNames.Contains("CollectionScreen"))
            {
                return UIBehaviorEntrySource.Collection;
            }
            else if (visibleScreenNames.Contains("PvpModeSelect"))
            {
                return UIBehaviorEntrySource.PvP;
            }
            else
            {
                return UIBehaviorEntrySource.Unknown;
            }
        }

        /// <summary>
        /// Progression screens decide the faction directly; on the PvP mode select screen the
        /// chosen faction is read from PvpFactionSelection instead. Any other case, including a
        /// selected faction that is neither plants nor zombies, returns null.
        /// </summary>
        private string GetUIBehaviorSubType(HashSet<string> visibleScreenNames)
        {
            if (visibleScreenNames.Contains("PlantProgression"))
            {
                return PLANT_FACTION_SUBTYPE;
            }
            else if (visibleScreenNames.Contains("ZombieProgression"))
            {
                return ZOMBIE_FACTION_SUBTYPE;
            }
            else if (visibleScreenNames.Contains("PvpModeSelect"))
            {
                if (PvpFactionSelection.SelectedFaction == FactionType.Plants)
                {
                    return PLANT_FACTION_SUBTYPE;
                }
                else if (PvpFactionSelection.SelectedFaction == FactionType.Zombies)
                {
                    return ZOMBIE_FACTION_SUBTYPE;
                }
            }

            return null;
        }

        private HashSet<string> GetVisibleScreenNames()
        {
            var visibleScreenNames = new HashSet<string>();
            var screenGrid = ScreenLoader.GetScreenGrid();

            // The layer count is re-read on each iteration; duplicate names on different layers
            // collapse into one set entry.
            for (int i = 0; i < screenGrid.GetNumberOfActiveLayers(); ++i)
            {
                var screenRequest = screenGrid.GetVisibleScreenOnLayer(i);
                visibleScreenNames.Add(screenRequest.Name);
            }

            return visibleScreenNames;
        }
    }
}
