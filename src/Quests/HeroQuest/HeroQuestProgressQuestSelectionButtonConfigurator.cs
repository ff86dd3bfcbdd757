/*
 * Builds the step buttons for a HeroQuestProgressButtonPanel. The prefab is loaded once, at
 * construction, from the path in HeroQuestInProgressConfig. ConfigPanel then creates one button
 * per quest, gives each its zero-based index, sets its state from the panel's current quest
 * number, picks that state's sprite from the config, and adds the button to the panel. It does not
 * remove existing buttons, which is why the panel clears itself before calling it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestProgressQuestSelectionButtonConfigurator
    {
        private readonly HeroQuestInProgressConfig Config;

        private readonly GameObject ButtonPrefab;

        public HeroQuestProgressQuestSelectionButtonConfigurator(ResourceLoader resourceLoader, HeroQuestInProgressConfig heroPanelConfig)
        {
            Config = heroPanelConfig;
            ButtonPrefab = resourceLoader.LoadResource<GameObject>(Config.ButtonPrefabPath);
        }

        /// <summary>
        /// For example, NumQuests 3 creates buttons indexed 0, 1 and 2 under the panel's transform,
        /// in that order.
        /// </summary>
        public void ConfigPanel(HeroQuestProgressButtonPanel panel)
        {
            Transform transform = panel.transform;
            for (int i = 0; i < panel.NumQuests; i++)
            {
                HeroQuestProgressQuestSelectionButton heroQuestProgressQuestSelectionButton = CreateButton(transform);
                heroQuestProgressQuestSelectionButton.Index = i;
                SetupButton(heroQuestProgressQuestSelectionButton, panel.CurrentQuestNumber, panel.NumQuests);
                panel.Add(heroQuestProgressQuestSelectionButton);
            }
        }

        private HeroQuestProgressQuestSelectionButton CreateButton(Transform parent)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(ButtonPrefab);
            // Passing worldPositionStays false keeps the prefab's local layout values under the
            // new parent instead of preserving its world position.
            gameObject.transform.SetParent(parent, worldPositionStays: false);
            return gameObject.GetComponent<HeroQuestProgressQuestSelectionButton>();
        }

        private void SetupButton(HeroQuestProgressQuestSelectionButton button, int currentQuest, int numberOfQuests)
        {
            HeroQuestProgressQuestSelectionButton.State buttonState = button.SetButtonState(currentQuest, numberOfQuests);
            button.ButtonIcon.overrideSprite = GetButtonIconForState(buttonState);
        }

        /// <summary>
        /// Invalid, or any other unlisted state, throws. SetButtonState only returns Invalid if
        /// Index matches none of its comparisons.
        /// </summary>
        private Sprite GetButtonIconForState(HeroQuestProgressQuestSelectionButton.State buttonState)
        {
            switch (buttonState)
            {
                case HeroQuestProgressQuestSelectionButton.State.Completed:
                    return Config.CompletedImage;
                case HeroQuestProgressQuestSelectionButton.State.Current:
                    return Config.CurrentImage;
                case HeroQuestProgressQuestSelectionButton.State.Locked:
                    return Config.LockedImage;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
