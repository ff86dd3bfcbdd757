/*
 * Holds the match UI's scene references and exposes small setters for them. Every setter skips a
 * reference that was left unassigned, so a layout without that piece doesn't throw. Lanes are
 * created at run time under LaneRoot, collected in Lanes in creation order, and report taps
 * through LaneTappedSignal with their index.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
    /// <summary>
    /// The root of the match's UI: both heroes, both hands, the lanes, the fight button, the phase
    /// text, the AI thinking indicator and the tutorial scrim.
    /// </summary>
    public class GameView : strange.extensions.mediation.impl.View
    {
        public PlayerViewComponent LocalPlayer;
        public PlayerViewComponent OpponentPlayer;
        public LocalHandViewComponent LocalHand;
        public HandViewComponent OpponentHand;
        public Button EndTurnButton;
        public TextMeshProUGUI PhaseText;
        public TextMeshProUGUI ResultText;
        public GameObject AiThinkingIndicator;
        public GameObject Scrim;
        public GameObject SurprisePhaseIndicator;
        public GameObject LaneRoot;

        public readonly List<LaneViewComponent> Lanes = new List<LaneViewComponent>();
        public readonly Signal<int> LaneTappedSignal = new Signal<int>();

        public LaneViewComponent AddLane(int index)
        {
            // Without a LaneRoot, the lane is parented straight under this view.
            LaneViewComponent lane = LaneViewComponent.Create(index, LaneRoot != null ? LaneRoot.transform : transform);
            // The lambda captures this call's index, so each lane's button dispatches its own
            // index, e.g. the lane added with 2 sends 2.
            lane.Button.onClick.AddListener(() => LaneTappedSignal.Dispatch(index));
            Lanes.Add(lane);
            return lane;
        }

        /// <summary>
        /// The card leaves whichever lane holds it.
        /// </summary>
        public void RemoveCardFromLanes(CardView card)
        {
            foreach (LaneViewComponent lane in Lanes)
            {
                lane.RemoveCard(card);
            }
        }

        public void SetPhase(Turn phase)
        {
            if (PhaseText != null)
            {
                // Shows the enum member's name as the phase text, e.g. GameDonePhase.
                PhaseText.text = phase.ToString();
            }
        }

        public void SetEndTurnEnabled(bool isEnabled)
        {
            if (EndTurnButton != null)
            {
                // Disabling uses interactable, so the button stays visible but can't be pressed.
                EndTurnButton.interactable = isEnabled;
            }
        }

        public void SetAiThinking(bool isThinking)
        {
            if (AiThinkingIndicator != null)
            {
                AiThinkingIndicator.SetActive(isThinking);
            }
        }

        public void ShowScrim(bool isShown)
        {
            if (Scrim != null)
            {
                Scrim.SetActive(isShown);
            }
        }

        public void SetSurprisePhaseIndicatorVisible(bool isVisible)
        {
            if (SurprisePhaseIndicator != null)
            {
                SurprisePhaseIndicator.SetActive(isVisible);
            }
        }

        public void ShowResult(string result)
        {
            if (ResultText != null)
            {
                // GameOverRecordProcessor passes its Victory or Defeat text here.
                ResultText.text = result;
            }
        }
    }
}
