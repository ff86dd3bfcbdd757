/*
 * ScriptableObject asset holding the quest panel's prefabs, background sprites, reward-level icons
 * and audio event names; QuestPanelFactory loads it from CONFIG_FILE_PATH.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestPanelConfig : ScriptableObject
    {
        /// <summary>
        /// The Header attributes only group these fields in the Unity inspector.
        /// </summary>
        [Header("Prefabs")]
        public QuestPanelRewardIconView RewardTemplate;
        public GameObject CardViewRewardPrefab;
        public GameObject RewardGroupViewPrefab;

        [Header("Backgrounds")]
        public Sprite PlantBackground;
        public Sprite ZombieBackground;
        public Sprite CoopBackground;
        public Sprite ComingSoonBackground;

        [Header("Rewards")]
        public List<Sprite> RewardLevelIcons;

        [Header("Audio Events")]
        public string AudioEventRewardGems;
        public string AudioEventRewardSilver;
        public string AudioEventRewardSparks;
        public string AudioEventRewardPacks;
        public string AudioEventRewardCard;
        /// <summary>
        /// Because this is a const, it is not serialized into the asset; QuestPanelFactory passes
        /// it to its resource loader.
        /// </summary>
        public const string CONFIG_FILE_PATH = "Prefabs/UI/QuestPanelConfig";
    }
}
