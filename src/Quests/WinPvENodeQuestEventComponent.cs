/*
 * Creates a WinPvENodeQuestEventConfig that names the PvE node by NodeId and carries the Wins
 * count set in the inspector.
 */
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Win Pve Node")]
    public class WinPvENodeQuestEventComponent : QuestEventDataComponent
    {
        public int Wins;

        public string NodeId;

        public override QuestEventConfig ToQuestEventConfig()
        {
            var config = new WinPvENodeQuestEventConfig
            {
                Wins = Wins,
                NodeId = NodeId
            };
            return config;
        }
    }
}
