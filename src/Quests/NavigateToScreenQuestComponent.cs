/*
 * Builds a NavigateToScreenQuestEventConfig from the ScreenName set in the inspector, which starts
 * as an empty string; the class has no access modifier, so it is internal.
 */
using System;
using BravoNor.Core.Data;

using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Navigate To Screen")]
    class NavigateToScreenQuestComponent : QuestEventDataComponent
    {
        public string ScreenName = String.Empty;

        public override QuestEventConfig ToQuestEventConfig()
        {
            return new NavigateToScreenQuestEventConfig
            {
                ScreenName = ScreenName
            };
        }
    }
}
