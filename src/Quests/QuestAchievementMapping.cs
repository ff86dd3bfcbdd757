/*
 * Pairs quest components with achievements. The list type is a ScriptableObject asset, created
 * from the editor's asset menu, that holds an editable list of these pairs.
 */
using System.Collections.Generic;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Quests
{
    [System.Serializable]
    public class QuestToAchievementMapping
    {
        public QuestComponent Quest;
        public Achievement Achievement;
    }
    [CreateAssetMenu(fileName = "QuestAchievementMappingList", menuName = "Development/Quest Achievement Mapping List", order = 15)]
    public class QuestAchievementMappingList : ScriptableObject 
    {
        public List<QuestToAchievementMapping> Mappings;
    }
}
