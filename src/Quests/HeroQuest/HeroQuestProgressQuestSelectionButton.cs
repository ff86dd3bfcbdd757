/*
 * A single step marker in a hero quest chain. It compares its Index with the current quest number
 * to pick Completed, Current or Locked, and shows the selection indicator only on the current
 * step.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestProgressQuestSelectionButton : UIBehaviour
    {
        public enum State
        {
            Invalid = 0,
            Completed = 1,
            Current = 2,
            Locked = 3
        }

        [SerializeField]
        public Image ButtonIcon;

        [SerializeField]
        public Image SelectionIndicatorImage;

        [NonSerialized]
        public int Index;

        public State ButtonState { get; private set; }

        public void OnPressed()
        {
        }

        /// <summary>
        /// For example, with currentQuestNumber 2, indices 0 and 1 become Completed, 2 becomes
        /// Current, and 3 or higher become Locked. The chosen state is stored in ButtonState and
        /// also returned.
        /// </summary>
        public State SetButtonState(int currentQuestNumber, int maxNumberQuests)
        {
            SelectionIndicatorImage.gameObject.SetActive(Index == currentQuestNumber);
            if (Index == currentQuestNumber)
            {
                return ButtonState = State.Current;
            }

            if (Index < currentQuestNumber)
            {
                return ButtonState = State.Completed;
            }

            if (Index > currentQuestNumber)
            {
                return ButtonState = State.Locked;
            }

            return State.Invalid;
        }
    }
}
