/*
 * Unity view for the deck editor's card search box. It filters which characters may be typed and
 * sets animator bools that show the input field and the search button's cancel state. It also
 * swaps the filter icon sprite and exposes the typed text. Each method checks its
 * inspector-assigned reference for null, and skips its work or returns empty text when the
 * reference is unassigned. The character filter is only attached when Awake runs with an input
 * field assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.DeckEditor {
    public class CardFilterView : UIBehaviour
    {
        public GameObject CardFilterButtonRootGameObject;
        public Animator CardFilterInputAnimator;
        public string CardFilterInputVisibleParam;
        public InputField CardFilterInputField;
        public Image CardFilterStateImage;
        
        public Sprite CardFilterActiveSprite;
        public Sprite CardFilterInactiveSprite;

        public Animator SearchButtonAnimator;
        public string SearchButtonCancelVisibleParam;

        /// <summary>
        /// Extra characters allowed beyond letters, digits, whitespace and punctuation.
        /// </summary>
        private static readonly List<char> AcceptedCharacters;

        static CardFilterView()
        {
            // '+' is a math symbol, not punctuation, so this list is what lets it through. '-' and
            // '/' already pass the punctuation check.
            AcceptedCharacters = new List<char> {'+', '-', '/'};
        }

        protected override void Awake()
        {
            base.Awake();
            if (CardFilterInputField != null)
            {
                CardFilterInputField.onValidateInput += HandleCustomValidation;
            }
        }
        
        /// <summary>
        /// Unity calls this for each typed character, and returning '\0' drops the character. For
        /// example, '$' is a currency symbol, so it is rejected, while '+' is accepted through
        /// AcceptedCharacters.
        /// </summary>
        private char HandleCustomValidation(string text, int charindex, char addedchar)
        {
            if (char.IsLetterOrDigit(addedchar))
            {
                return addedchar;
            }
            
            if (char.IsWhiteSpace(addedchar))
            {
                return addedchar;
            }
            
            if (char.IsPunctuation(addedchar))
            {
                return addedchar;
            }
            
            if (AcceptedCharacters.Contains(addedchar))
            {
                return addedchar;
            }

            // empty char - means it won't be accepted at all
            return '\0';
        }


        public void SetSearchButtonCancelVisible(bool visible)
        {
            if (SearchButtonAnimator != null)
            {
                // The parameter name is a string set in the inspector, and it must match a bool
                // parameter on the assigned animator.
                SearchButtonAnimator.SetBool(SearchButtonCancelVisibleParam, visible);
            }
        }

        public void SetCardFilterInputVisible(bool visible)
        {
            if (CardFilterInputAnimator != null)
            {
                CardFilterInputAnimator.SetBool(CardFilterInputVisibleParam, visible);
            }
        }

        public void FocusOnInputField()
        {
            if (CardFilterInputField != null)
            {
                // Select gives the field UI focus, and ActivateInputField starts text editing so
                // typing goes straight into the box.
                CardFilterInputField.Select();
                CardFilterInputField.ActivateInputField();
            }
        }

        public void ClearInputField()
        {
            if (CardFilterInputField != null)
            {
                CardFilterInputField.text = string.Empty;
            }
        }

        public string GetCurrentSearchTerm()
        {
            if (CardFilterInputField != null)
            {
                return CardFilterInputField.text;
            }
            return string.Empty;
        }

        /// <summary>
        /// A single call keeps the icon sprite and the cancel-button animation in step.
        /// </summary>
        public void SetVisualState(bool isActive)
        {
            if (CardFilterStateImage != null)
            {
                CardFilterStateImage.sprite = isActive ? CardFilterActiveSprite : CardFilterInactiveSprite;
            }
            
            SetSearchButtonCancelVisible(isActive);
        }

        /// <summary>
        /// Only hides the button; nothing in this class shows it again.
        /// </summary>
        public void HideCardFilterButton()
        {
            if (CardFilterButtonRootGameObject != null)
            {
                CardFilterButtonRootGameObject.SetActive(false);
            }
        }
    }
}
