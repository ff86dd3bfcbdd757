/*
 * A ScriptableObject asset that holds quest sequences in two shapes: LegacyQuests pairs one
 * UserTag with one QuestComponent, and Quests2 holds groups that are each an ordered list of
 * QuestComponents.
 */
using System.Collections.Generic;
using BravoNor.Quests;
using BravoNor.Engine.Data;

namespace BravoNor.Game
{
    using UnityEngine;

    public class LinearQuestProgression : ScriptableObject
    {
        [System.Serializable]
        public class LinearQuestMapping
        {
            public UserTag Tag;
            public QuestComponent Quest;
        }
        
        [System.Serializable]
        public class LinearQuestMapping2
        {
            public List<QuestComponent> QuestList;
        }
        
        public List<LinearQuestMapping> LegacyQuests;
        public List<LinearQuestMapping2> Quests2;
    }
}
