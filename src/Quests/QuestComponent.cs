/*
 * A Unity component that authors a quest and converts it to a QuestConfig, which is also its JSON
 * form. The config takes the GameObject's name as the quest id and maps each reward tier enum
 * value to its integer position. It also collects one quest event from each
 * QuestEventDataComponent on the same GameObject, in the order GetComponents returns them.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Common;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Quests
{
	public class QuestComponent : MonoBehaviour, JsonEnabledAssetProcessor, LocalizedStringGenerator, QuestDataConverter
	{
        public string QuestId;
		public string Title;
		public string Description;

        public List<RewardTierType> RewardTiers;

		public FactionType RelevantFactions;
		/// <summary>
		/// Tiers are written as their ordinal positions, so inserting or reordering members changes
		/// the stored ints. For example, Sparks is currently 10.
		/// </summary>
		public enum RewardTierType
        {
            Gems1,
            Gems2,
            Gems3,
            Gems4,
            Gems5,
            Gems6,
            FeatureDeckEdit,
            FeatureMulligan,
            FeaturePlantHero,
            FeaturePlantHq,
            Sparks,
            FeatureZombieHero,
            FeatureZombieHq,
            Pack,
            T14,
            T15,
            T16,
            T17,
            T18,
            T19,
            T20,
            T21,
            T22,
            T23,
            T24
        }
		public QuestConfig ToQuestConfig()
		{
            var questTierList = new List<int>();
            foreach (var type in RewardTiers)
            {
                questTierList.Add((int) type);
            }

			var quest = new QuestConfig
			{
				QuestId = name,
				Title = Title,
                Description = Description,
                RewardTiers = questTierList,
				RelevantFactions = RelevantFactions
			};

			var questEventDataComponents = GetComponents<QuestEventDataComponent>();
			foreach (var questEventDataComponent in questEventDataComponents)
			{
				var questEvent = questEventDataComponent.ToQuestEventConfig();
				// Each event is stamped with the GameObject's name, so it carries the same quest
				// id as the config it belongs to.
				questEvent.QuestId = name;
				quest.QuestEvents.Add(questEvent);
			}

			return quest;
		}

		public void GenerateStrings(LocalizedStringWriter writer)
		{
		}

		public object ToJsonObject()
		{
			return ToQuestConfig();
		}
	}
}
