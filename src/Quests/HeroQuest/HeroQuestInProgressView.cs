/*
 * Declares three int-carrying signals for the hero quest progress buttons and the ScriptableObject
 * asset that holds the prefab paths and state sprites for hero quest panels.
 */
using BravoNor.Common;
using JetBrains.Annotations;
using BravoNor.Core.Services;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using BravoNor.DeckEditor;
using BravoNor.Utilities;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestInProgressViewLockedButtonSignal : Signal<int> { }
    public class HeroQuestInProgressViewInProgressSignal : Signal<int> { }
    public class HeroQuestInProgressViewCompletedButtonSignal : Signal<int> { }

    /// <summary>
    /// Loaded once by HeroQuestPanelCreator from HERO_QUEST_PROGRESS_CONFIG_PATH; its panel paths
    /// decide which prefab each chain status instantiates.
    /// </summary>
    public class HeroQuestInProgressConfig : ScriptableObject
    {
        public const string HERO_QUEST_PROGRESS_CONFIG_PATH = "Assets/Ship/Prefabs/UI/asset_heroQuestProgressConfig";
        
        [SerializeField, PrefabPath(typeof(HeroQuestProgressQuestSelectionButton))]
        public string ButtonPrefabPath;

        /// <summary>
        /// The three sprites cover the completed, current and locked states of a quest step.
        /// </summary>
        [SerializeField]
        public Sprite CompletedImage;
        [SerializeField]
        public Sprite CurrentImage;
        [SerializeField]
        public Sprite LockedImage;

        /// <summary>
        /// These initializers act only as defaults; values serialized in the asset take their
        /// place.
        /// </summary>
        [SerializeField, PrefabPath(typeof(HeroQuestPanelLockedView))]
        public string LockedPanelPrefabPath =  "Prefabs/UI/cmp_HeroQuestLocked";
        [SerializeField, PrefabPath(typeof(HeroQuestPanelCompletedView))]
        public string CompletedPanelPrefabPath = "Prefabs/UI/cmp_HeroQuestCompleted";
        [SerializeField, PrefabPath(typeof(HeroQuestPanelProgressView))]
        public string ProgressPanelPrefabPath = "Prefabs/UI/cmp_HeroQuestProgress";
        
    }
}
