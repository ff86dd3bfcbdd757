using System;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.HeroReward;
using UnityEngine;

namespace BravoNor.Progression
{
    /// <summary>
    /// Shows a battle's story before or after it, when the battle has one: the narrative prefab
    /// named after the battle's pre-game config. The action runs once the story is done, or at once
    /// when there is none.
    /// </summary>
    public class ProgressionNarrativeScreenManager
    {
        public const string NARRATIVE_PREFAB_FORMAT = "Prefabs/Narratives/{0}_{1}";

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public strange.extensions.injector.api.IInjectionBinder InjectionBinder { private get; set; }

        public virtual void ShowPreGameNarrative(ProgressionNode node, NodeConfig nodeConfig, Action onComplete)
        {
            ShowNarrative(nodeConfig, "PreGame", onComplete);
        }

        public virtual void ShowPostGameNarrative(ProgressionNode node, NodeConfig nodeConfig, Action onComplete)
        {
            ShowNarrative(nodeConfig, "PostGame", onComplete);
        }

        private void ShowNarrative(NodeConfig nodeConfig, string moment, Action onComplete)
        {
            string path = nodeConfig == null ? null : string.Format(NARRATIVE_PREFAB_FORMAT, nodeConfig.PreGameConfig.Name, moment);
            if (path == null || ResourceLoader.LoadResource<GameObject>(path) == null)
            {
                onComplete();
                return;
            }
            var screen = InjectionBinder.GetInstance<NarrativeLoadableScreen>();
            screen.Name = ScreenName.PROGRESSION_NARRATIVE;
            screen.PrefabPaths.Add(path);
            screen.OnNarrativeComplete.AddOnce(onComplete);
            ScreenLoader.ReplaceScreenAndMaintainAsync(screen);
        }
    }
}
