/*
 * Two fixed slots show up to two hero ids. Start dispatches ReadySignal, and the mediator answers
 * by calling ShowHeroes with Config's ids, so Config must be set before Start. ShowHero shows a
 * slot only when the list has an entry for it and binds that slot's click to that id.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.HeroReward
{
    /// <summary>
    /// Offers the choice's heroes, one button each; it asks for them on Start, once the screen
    /// has handed over its config.
    /// </summary>
    public class HeroRewardChoiceView : View
    {
        public Button FirstHeroButton;
        public Button SecondHeroButton;
        public TextMeshProUGUI FirstHeroName;
        public TextMeshProUGUI SecondHeroName;

        public HeroRewardChoiceConfig Config;

        public readonly Signal ReadySignal = new Signal();
        public readonly Signal<string> HeroChosenSignal = new Signal<string>();

        protected override void Start()
        {
            base.Start();
            ReadySignal.Dispatch();
        }

        public void ShowHeroes(IList<string> heroIds)
        {
            ShowHero(FirstHeroButton, FirstHeroName, heroIds, 0);
            ShowHero(SecondHeroButton, SecondHeroName, heroIds, 1);
        }

        private void ShowHero(Button button, TextMeshProUGUI name, IList<string> heroIds, int index)
        {
            button.gameObject.SetActive(index < heroIds.Count);
            // Clearing the old listeners lets ShowHeroes run again without a button dispatching
            // twice.
            button.onClick.RemoveAllListeners();
            if (index < heroIds.Count)
            {
                // The label shows the hero id as it is, without looking up a display name.
                name.text = heroIds[index];
                button.onClick.AddListener(() => HeroChosenSignal.Dispatch(heroIds[index]));
            }
        }
    }
}
