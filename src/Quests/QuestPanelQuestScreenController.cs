/*
 * Holds the quest panel's parent transform and the panel instance, which only code in this
 * assembly can set.
 */
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestPanelQuestScreenController: MonoBehaviour
    {
        public Transform HolderGameObject;
        public QuestPanelView QuestPanel { get; internal set; }
    }
}
