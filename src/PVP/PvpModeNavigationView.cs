/*
 * Reflects the chosen PvP mode on the casual and ranked buttons and on the choose-mode hint.
 */
using BravoNor.Engine;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PVP {
    public class PvpModeNavigationView : MonoBehaviour {
        public Button CasualButton;
        public Button RankedButton;
        public ChooseModeHint ChooseModeHint;

        public void SetMode(PvpMode mode) {
            ChooseModeHint.SetMode(mode);

            // Only Casual and Ranked change the buttons. None or any other mode updates the hint
            // alone and leaves the button states as they were.
            if (PvpMode.Casual == mode) {
                SetIsSelected(CasualButton, true);
                SetIsSelected(RankedButton, false);
            }

            if (PvpMode.Ranked == mode) {
                SetIsSelected(CasualButton, false);
                SetIsSelected(RankedButton, true);
            }
        }

        private void SetIsSelected(Selectable button, bool isSelected) {
            button.interactable = !isSelected;
            button.animator.SetBool(PvpModeSelectAnimatorProperty.IsSelected.Id, isSelected);
        }
    }
}
