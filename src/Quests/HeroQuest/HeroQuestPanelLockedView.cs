/*
 * Hero quest panel for a locked chain that reports taps through a signal carrying its own
 * transform. Init must run before any tap; the configurator calls it right after setting the panel
 * data.
 */
using JetBrains.Annotations;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using BravoNor.DeckEditor;
using BravoNor.Utilities;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestPanelLockedView : HeroQuestPanelView
    {
        private LockedItemSignal LockedSignal;

        public void Init(LockedItemSignal lockedItemSignal)
        {
            LockedSignal = lockedItemSignal;
        }

        public void OnTappedCallback()
        {
            // The transform is sent as the payload, so listeners learn which panel was tapped.
            LockedSignal.Dispatch(transform);
        }
    }
}
