/*
 * A quest definition asset that stores its constraint dictionary and trigger in a JSON file beside
 * the Unity asset. OnBeforeSerialize prunes empty constraint lists through ToJsonObject and writes
 * the whole object to "<name>.json" in the quest folder. OnAfterDeserialize reads that file back,
 * restores Constraints and Trigger, and fills any missing localisation keys. ToQuestConfig turns
 * the asset into a runtime QuestConfig holding one quest event from
 * QuestEventConfigAdapterFactory.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Quests.QuestConstraints;
using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace BravoNor.Quests
{
    public class QuestDefinition : ScriptableObject, JsonEnabledAssetProcessor, ISerializationCallbackReceiver, QuestDataConverter
    {
        public string QuestId;
        public int GoalAmt = 0;

        public FactionType RelevantFactions;

        public List<QuestComponent.RewardTierType> RewardTiers = new List<QuestComponent.RewardTierType>();
        public string Title;
        public string Description;
        /// <summary>
        /// Unity's own serializer does not store dictionaries, so this map persists only through
        /// the JSON file.
        /// </summary>
        public Dictionary<QuestConstraintType, List<QuestConstraintData>> Constraints = new Dictionary<QuestConstraintType, List<QuestConstraintData>>();

        public QuestTriggerType Trigger;
        public QuestIncrementType Incrementer;
        
        public object ToJsonObject()
        {
            // Removes constraint types whose list is empty so they are left out of the JSON. It
            // changes this asset in place and returns the asset itself as the object to serialize.
            foreach (QuestConstraintType item in global::System.Enum.GetValues(typeof(QuestConstraintType)))
            {
                if (Constraints.ContainsKey(item) && Constraints[item].Count < 1)
                {
                    Constraints.Remove(item);
                }
            }
            return this;
        }

        public void OnBeforeSerialize()
        {
            // QuestId is reset to the asset name on every serialize, so renaming the asset changes
            // the id and the JSON file name.
            QuestId = name;
            var fileSystem = FileSystemImpl.GetInstance();
            var serializeHelper = new JsonClassDeserializationWrapper();
            var sampleFilePath = GetOutputFilePath();
            var serializableObject = ToJsonObject();
            var serializableObjectType = serializableObject.GetType();
            var convertedData = global::System.Convert.ChangeType(serializableObject, serializableObjectType);
            var jsonString = serializeHelper.Serialize(serializableObjectType, convertedData);
            fileSystem.WriteAllTextToFile(sampleFilePath, jsonString);
        }

        public void OnAfterDeserialize()
        {
            var fileSystem = FileSystemImpl.GetInstance();
            var serializeHelper = new JsonClassDeserializationWrapper();
            var sampleFilePath = GetOutputFilePath();
            var fileString = fileSystem.LoadFile(sampleFilePath);
            // An empty file result leaves the fields as Unity loaded them.
            if (!global::System.String.IsNullOrEmpty(fileString))
            {
                var deserializedValue = (QuestDefinition) serializeHelper.Deserialize(GetType(), fileString);
                // Only Constraints and Trigger come from the file; every other field keeps the
                // value Unity deserialized.
                Constraints = deserializedValue.Constraints;
                Trigger = deserializedValue.Trigger;
                
                if (string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Description))
                {
                    CreateLocKeys();
                }
            }
        }

        public void CreateLocKeys()
        {
            // Both keys are rebuilt together even if only one was empty; an asset named "Win3"
            // gets "WIN3_TITLE" and "WIN3_DESC".
            Title = string.Format("{0}_Title", name).ToUpper();
            Description = string.Format("{0}_Desc", name).ToUpper();
        }

        public static string GetQuestFolderPath()
        {
            // Joins the project's data path, "Ship" and the data service's relative folder, so the
            // asset and the data service use the same folder.
            return string.Format("{0}/Ship/{1}", UnityEngine.Application.dataPath, QuestDefinitionDataService.RELATIVE_PATH);
        }

        private string GetOutputFilePath()
        {
            var folderPath = GetQuestFolderPath();
            var outputFilePath = string.Format("{0}/{1}.json", folderPath, name);
            return outputFilePath;
        }

        public void AddQuestConstraint(QuestConstraintType constraintType, QuestConstraintData data)
        {
            // A constraint type gets its list on first use; later calls append to it, duplicates
            // included.
            if (!Constraints.ContainsKey(constraintType))
            {
                Constraints.Add(constraintType, new List<QuestConstraintData>());
            }
            Constraints[constraintType].Add(data);
        }

        public bool HasConstraints(QuestConstraintType constraintType)
        {
            // Returns false for a null map, a missing key or an empty list alike.
            return Constraints != null && Constraints.ContainsKey(constraintType) && Constraints[constraintType].Count > 0;
        }

        public Core.Data.QuestConfig ToQuestConfig()
        {
            var rewardTiers = new List<int>();
            // A null list is replaced on the asset itself, so the loop below never sees null.
            if(RewardTiers == null)
            {
                RewardTiers = new List<QuestComponent.RewardTierType>();
            }

            foreach(var rewardTier in RewardTiers)
            {
                rewardTiers.Add((int)rewardTier);
            }

            // Same fallback as OnAfterDeserialize, so a config built from an asset that was never
            // reloaded still carries localisation keys.
            if (string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Description))
            {
                CreateLocKeys();
            }

            var config = new QuestConfig
            {
                QuestId = QuestId,
                Title = Title,
                Description = Description,
                RewardTiers = rewardTiers,
                RelevantFactions = RelevantFactions
            };

            // The config always gets exactly one quest event, chosen from Trigger and the Source
            // constraints by QuestEventConfigAdapterFactory.
            config.QuestEvents.Add(QuestEventConfigAdapterFactory.GetConfigAdapter(this));

            return config;
        }
    }
}
