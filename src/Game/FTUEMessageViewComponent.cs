/*
 * A tutorial bubble that, once shown, can be hidden no sooner than its minimum show time. Show
 * records the earliest hide time and activates the object; Hide records a request and finishes at
 * once only if that time has passed, otherwise Update finishes it on a later frame. Finishing
 * deactivates the object and dispatches the complete signal, once per show.
 */
using BravoNor.Core.Data;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
    /// <summary>
    /// The message bubble: its text, its narrator and a tap area over the screen. A hide asked
    /// for before the minimum show time waits for it.
    /// </summary>
    public class FTUEMessageViewComponent : MonoBehaviour, FTUEMessageView
    {
        public TextMeshProUGUI MessageText;
        public Button TapArea;

        public readonly Signal TappedSignal = new Signal();
        private readonly Signal CompleteSignal = new Signal();
        private float EarliestHideTime;
        private bool HideRequested;

        public MessageViewType ViewType { get; set; }
        public MessageNarrator Narrator { get; private set; }
        public bool IsShowing { get; private set; }

        public void SetText(string text)
        {
            if (MessageText != null)
            {
                MessageText.text = text;
            }
        }

        public string GetText()
        {
            return MessageText != null ? MessageText.text : null;
        }

        public void Show(float minimumShowSeconds)
        {
            IsShowing = true;
            // Clears a request left over from an earlier show, so it cannot hide this one.
            HideRequested = false;
            // Example: shown at time 10 with a 3 second minimum gives 13; a Hide at 11 waits until
            // Update sees time 13 or later.
            EarliestHideTime = Time.time + minimumShowSeconds;
            gameObject.SetActive(true);
            if (TapArea != null)
            {
                // Removing first keeps repeated shows from adding the listener twice, so one tap
                // dispatches TappedSignal once.
                TapArea.onClick.RemoveListener(TappedSignal.Dispatch);
                TapArea.onClick.AddListener(TappedSignal.Dispatch);
            }
        }

        public void Hide()
        {
            HideRequested = true;
            if (Time.time >= EarliestHideTime)
            {
                FinishHide();
            }
        }

        public void SetNarrator(MessageNarrator narrator)
        {
            Narrator = narrator;
        }

        public void SetPosition(float x, float y)
        {
            // Keeps the current z, so only the in-plane position changes.
            transform.localPosition = new Vector3(x, y, transform.localPosition.z);
        }

        public Signal GetCompleteSignal()
        {
            return CompleteSignal;
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        private void Update()
        {
            // Unity calls Update only while the object is active, so a pending hide is finished on
            // the first frame at or after the earliest hide time.
            if (HideRequested && IsShowing && Time.time >= EarliestHideTime)
            {
                FinishHide();
            }
        }

        private void FinishHide()
        {
            // A hide that already finished, or a Hide with no Show, dispatches nothing.
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            gameObject.SetActive(false);
            CompleteSignal.Dispatch();
        }
    }
}
