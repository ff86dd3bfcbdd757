using BravoNor.Common;
using JetBrains.Annotations;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using BravoNor.Utilities;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// For completed quests
    /// </summary>
    public class HeroQuestPanelCompletedView : HeroQuestPanelView
    {
    }
}
