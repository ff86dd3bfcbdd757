using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// One step button in a chain. Index is its zero-based position, compared against the current
    /// quest number.
    /// </summary>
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
        /// maxNumberQuests is not read. Example: with current 2, index 0 or 1 is Completed, 2 is
        /// Current, and 3 and above are Locked.
        /// </summary>
        public State SetButtonState(int currentQuestNumber, int maxNumberQuests)
        {
            bool flag = Index == currentQuestNumber;
            SelectionIndicatorImage.gameObject.SetActive(flag);
            if (Index == currentQuestNumber)
            {
                State result = (ButtonState = State.Current);
                return result;
            }

            if (Index < currentQuestNumber)
            {
                State result = (ButtonState = State.Completed);
                return result;
            }

            if (Index > currentQuestNumber)
            {
                State result = (ButtonState = State.Locked);
                return result;
            }

            // Cannot be reached, because one of the three integer comparisons always holds.
            return State.Invalid;
        }
    }
}
