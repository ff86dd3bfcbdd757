/*
 * Holds the rollup screen's panel holders, animation and sound names and timing values as
 * inspector-set fields. It exposes the continue button's tap as a Signal for the mediator.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class QuestRollupScreenView : MonoBehaviour
    {
        public List<QuestRollupPanelHolderView> Panels;
        public GameObject InactivePanelHoldingPoint;

        public string PanelEnterAnim;
        public string PanelSwapAnim;

        public string ProgressSound;

        public Button ContinueButton;

        public float TimeBetweenEnterAnims = .33f;
        public float TimeAfterEnterAnims = .25f;
        public float TimeBetweenPanelAnims = .15f;
        public float TimeAfterAllCollected = .25f;

        public Signal OnContinueButtonTapped = new Signal();

        /// <summary>
        /// No bounds check is done here. panelIndex must be below GetSupportedPanelCount.
        /// </summary>
        public QuestRollupPanelHolderView GetPanelHolder(int panelIndex)
        {
            return Panels[panelIndex];
        }

        public int GetSupportedPanelCount()
        {
            return Panels.Count;
        }

        /// <summary>
        /// When no ContinueButton is assigned, this does nothing.
        /// </summary>
        public void SetContinueButtonEnabled(bool isEnabled)
        {
            if (ContinueButton != null)
            {
                ContinueButton.interactable = isEnabled;
            }
        }

        public void HandleContinueButtonTapped()
        {
            OnContinueButtonTapped.Dispatch();
        }
    }
}
