/*
 * Unity view for the progression screen. It forwards next, previous and play presses as signals,
 * holds the deck widget and the play button state, and shows map backgrounds. Awake builds one
 * ProgressionScreenState that is shared by an immediate transition and two sliding ones, with
 * directions 1 and -1. Each ShowMap call copies the inspector timing, ease and width into that
 * state, marks it as transitioning, picks a transition by Direction and runs it in a coroutine.
 * IsTransitioning reads back the flag that the transitions clear when they finish.
 */
using System.Collections;
using System.Collections.Generic;
using LTDescr = global::LTDescr;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using TMPro;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionScreenView : strange.extensions.mediation.impl.View
    {        
        public enum Direction { InPlace, Next, Previous };

        public readonly Signal SelectNextSignal = new Signal();
        public readonly Signal SelectPreviousSignal = new Signal();
        public readonly Signal PlayPressedSignal = new Signal();

        public GameObject ProgressionScreenBackgroundObjects;
        public GameObject DeckWidgetCanvas;
        public TextMeshProUGUI TitleText;
        public GameObject PreviousButton;
        public GameObject NextButton;
        public GameObject PlayButton;
        public GameObject TransitionDivider;
        /// <summary>
        /// The mediator copies this into the navigation model's LookaheadLimit.
        /// </summary>
        public int ScreenLookaheadLimit = 3;
        public float TransitionTime = 0.5f;
        public LeanTweenType TransitionEase = LeanTweenType.easeOutQuart;
        /// <summary>
        /// Screen width used for slide offsets: screens move by half of it and the divider by a
        /// quarter.
        /// </summary>
        public float MapWidth = 25.0f;

        // State
        ProgressionScreenState State;
        ImmediateProgressionScreenTransition ImmediateTransition;
        SlidingProgressionScreenTransition NextTransition;
        SlidingProgressionScreenTransition PreviousTransition;
        /// <summary>
        /// Set by CreateDeckWidget. The mediator hands it to DeckWidgetViewController on
        /// registration, so it is null there unless CreateDeckWidget ran first.
        /// </summary>
        [System.NonSerialized]
        public DeckWidgetView DeckWidget;

        protected override void Awake()
        {
            State = new ProgressionScreenState
            {
                ScreenAttachPoint = ProgressionScreenBackgroundObjects,
                TransitionDivider = TransitionDivider,
            };
            ImmediateTransition = new ImmediateProgressionScreenTransition(State);
            NextTransition = new SlidingProgressionScreenTransition(State, 1);
            PreviousTransition = new SlidingProgressionScreenTransition(State, -1);
            // Stays hidden until a sliding transition shows it.
            TransitionDivider.SetActive(false);

            base.Awake();
        }
    
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Cancelling the sliding tweens keeps their completion callbacks from later destroying
            // or swapping screens for a view that is gone.
            NextTransition.Cancel();
            PreviousTransition.Cancel();
        }

        public void CreateDeckWidget(DeckWidgetFactory deckWidgetFactory)
        {
            DeckWidget = deckWidgetFactory.CreateDeckWidgetWithSelectedFaction(DeckWidgetCanvas);
            DeckWidget.SetVisible(true);
        }

        public void SetDeck(DeckWidgetConfigurator configurator, string deckId)
        {
            configurator.Configure(DeckWidget, deckId);
        }

        public void ShowMap(GameObject map, string titleText, Direction direction)
        {
            SetTitleText(titleText);
            
            // Copied on every call, so inspector changes take effect on the next transition.
            State.TransitionTime = TransitionTime;
            State.TransitionEase = TransitionEase;
            State.ScreenWidth = MapWidth;
            State.NextScreen = map;
            State.IsTransitioning = true;
            
            ProgressionScreenTransition transition = GetTransition(direction);
            StartCoroutine(RunTransition(transition));
        }

        IEnumerator RunTransition(ProgressionScreenTransition transition)
        {
            // Placement happens in the same frame as ShowMap, and tweening begins only on the
            // following frame.
            transition.SetupNextScreen();
            yield return null; // Wait for Awake()
            transition.Start();
        }

        ProgressionScreenTransition GetTransition(Direction direction)
        {
            if (Direction.Next == direction)
            {
                return NextTransition;
            }
            
            if (Direction.Previous == direction)
            {
                return PreviousTransition;
            }

            // InPlace, and any other value, swaps the screens without animation.
            return ImmediateTransition;
        }

        void SetTitleText(string text)
        {
            if (null != TitleText)
            {
                TitleText.text = text;
            }
        }

        public void SetHasPrevious(bool hasPrevious)
        {
            PreviousButton.SetActive(hasPrevious);
        }

        public void SetHasNext(bool hasNext)
        {
            NextButton.SetActive(hasNext);
        }

        public bool GetPlayButtonInteractable()
        {
            var button = PlayButton.GetComponent<Button>();
            // A play button without a Button component counts as interactable.
            return button == null || button.interactable;
        }

        public void SetPlayButtonInteractable(bool isEnabled)
        {
            // When the button is missing, is inactive in the hierarchy or has no Button component,
            // the call does nothing and the value is not kept for later.
            if (PlayButton == null || !PlayButton.gameObject.activeInHierarchy)
            {
                return;
            }

            var button = PlayButton.GetComponent<Button>();
            if (button == null)
            {
                return;
            }

            button.interactable = isEnabled;
        }

        public void HandleSelectNextPressed()
        {
            SelectNextSignal.Dispatch();
        }        

        public void HandleSelectPreviousPressed()
        {
            SelectPreviousSignal.Dispatch();
        }

        public void HandlePlayPressed()
        {
            PlayPressedSignal.Dispatch();
        }

        public bool IsTransitioning
        {
            get { return State.IsTransitioning; }
        }
    }
}
