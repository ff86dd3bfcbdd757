/*
 * Plays a cutscene when its trigger fires. The history replay is paused, an optional prefab is
 * spawned under the context view, and a coroutine waits Config.Seconds, destroys the prefab and
 * resumes the replay. Pause and Resume come in pairs, so each firing blocks the replay for exactly
 * the configured time.
 */
using System.Collections;
using BravoNor.Core.Data;
using BravoNor.Engine.Records;
using BravoNor.Engine.Utilities;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Plays a cutscene over the board; the history replay waits until it has run its time.
    /// </summary>
    public class CutsceneEventRecordProcessor : DataBagRecordProcessor
    {
        public CutsceneEventConfig Config;
        public GameEventTrigger Trigger;

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public ObjectLifecycleManager Destroyer { private get; set; }

        [Inject]
        public HistoryProcessorModel HistoryModel { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        /// <summary>
        /// The trigger alone decides which record types reach this processor.
        /// </summary>
        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }

        public void ProcessRecord(DataBagRecord record)
        {
            if (Trigger.ShouldTrigger(record))
            {
                // The replay is paused before anything is spawned, so no later record is shown
                // while the cutscene plays.
                HistoryModel.Pause();
                // With an empty path there is no prefab, but the replay still waits the full time.
                GameObject cutscene = string.IsNullOrEmpty(Config.PrefabPath) ? null
                    : ResourceInstantiator.InstantiatePrefabWithoutContextAdd(Config.PrefabPath, ContextView);
                RoutineRunner.StartCoroutine(PlayCutscene(cutscene));
            }
        }

        private IEnumerator PlayCutscene(GameObject cutscene)
        {
            // The wait uses scaled game time, so changing Time.timeScale changes how long the
            // board stays paused.
            yield return new WaitForSeconds(Config.Seconds);
            if (cutscene != null)
            {
                Destroyer.Destroy(cutscene);
            }
            // Resume comes last, after the prefab is gone.
            HistoryModel.Resume();
        }
    }
}
