/*
 * Connects the progression screen view to the navigation model. On registration it wires up the
 * view's signals and the deck selection signal, resets navigation and shows the current background
 * in place. Next and previous presses move the model and show the new background with a sliding
 * transition, and they are ignored while a transition runs. Each background shown also sends an
 * audio event built from its prefab name, and deck selection changes refresh the deck widget and
 * the play button's interactable state.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using BravoNor.Audio;
using BravoNor.Decks;
using BravoNor.DeckEditor.Selector;
using BravoNor.Game;
using BravoNor.Utilities;
using BravoNor.UI;
using BravoNor.CopernicusEvents;

namespace BravoNor.ProgressionScreen
{    
    public class ProgressionScreenViewMediator : Mediator
    {
        [Inject] public ProgressionScreenView View { private get; set; }
        [Inject] public ProgressionNavigationModel Model { private get; set; }
        [Inject] public ResourceInstantiator ResourceInstantiator { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public SoundManagerInterface SoundManagerInterface { private get; set; }
        [Inject] public GameConfig GameConfig { private get; set; }
        [Inject] public RefreshDeckSelectionSignal DeckSelectedSignal { private get; set; }
        [Inject] public DeckWidgetViewController DeckWidgetController { private get; set; }
        [Inject] public DeckWidgetConfigurator DeckWidgetConfigurator { private get; set; }
        [Inject] public ProgressionScreenPlayButtonStateProvider PlayButtonStateProvider { private get; set; }
        [Inject] public UIBehaviorTransitionStartSignal TransitionStartSignal { private get; set; }

        public override void OnRegister()
        {
            View.SelectNextSignal.AddListener(HandleNextSelected);
            View.SelectPreviousSignal.AddListener(HandlePreviousSelected);
            View.PlayPressedSignal.AddListener(HandlePlaySelected);
            DeckSelectedSignal.AddListener(HandleDeckSelectionChanged);
            
            // Passes the widget the view holds at this moment, which can be null.
            DeckWidgetController.SetView(View.DeckWidget);

            Model.LookaheadLimit = View.ScreenLookaheadLimit;
            // After the reset, the first background appears without a slide and the buttons show
            // whether the model has neighbours.
            Model.ResetProgressionNavigation();
            AddCurrentBackground(ProgressionScreenView.Direction.InPlace);
            UpdateNavigationState();
        }

        public override void OnRemove()
        {
            View.SelectNextSignal.RemoveListener(HandleNextSelected);
            View.SelectPreviousSignal.RemoveListener(HandlePreviousSelected);
            View.PlayPressedSignal.RemoveListener(HandlePlaySelected);
            DeckSelectedSignal.RemoveListener(HandleDeckSelectionChanged);

            // Clears the controller's view so it no longer refers to this screen's widget.
            DeckWidgetController.SetView(null);
        }

        void HandleDeckSelectionChanged()
        {
            View.SetDeck(DeckWidgetConfigurator, GameConfig.PlayerSelectionData.DeckId);
            View.SetPlayButtonInteractable(PlayButtonStateProvider.IsPlayButtonEnabled());
        }

        void AddCurrentBackground(ProgressionScreenView.Direction direction)
        {
            // The model's current position decides which prefab is loaded, so callers must move
            // the model before calling this.
            string prefabPath = Model.GetCurrentBackgroundPrefabName();
            GameObject prefabInstance = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(prefabPath);
            string titleText = GetTitleText();
            SendAudioBackgroundEvent(prefabPath);
            View.ShowMap(prefabInstance, titleText, direction);
        }

        void SendAudioBackgroundEvent(string backgroundName)
        {
            string finalPath = StripPathFromPrefabPath(backgroundName);
            string sanitizedNodeName = AudioEventNameSanitizer.Sanitize(finalPath);
            // For example, a prefab path ending in "/Forest" produces "Meta_Background_" followed
            // by whatever Sanitize returns for "Forest".
            SoundManagerInterface.GenericSoundEvent("Meta_Background_" + sanitizedNodeName);
        }

        string StripPathFromPrefabPath(string prefabPath)
        {
            // Keeps only the text after the last '/'. A path without '/' is returned whole, and a
            // path ending in '/' yields an empty string.
            string[] splitPath = prefabPath.Split('/');
            return splitPath[splitPath.Length - 1];
        }

        string GetTitleText()
        {
            string titleKey = Model.GetProgressionTitleLocKey();
            // A missing key gives an empty title without consulting the localization mapper.
            if (string.IsNullOrEmpty(titleKey))
            {
                return string.Empty;
            }
            return LocalizationMapper.TranslateString(titleKey);
        }

        void HandlePreviousSelected()
        {
            // These guards make a press do nothing during a slide or at the first map.
            if (false == View.IsTransitioning && Model.HasPrevious())
            {
                Model.Previous();
                AddCurrentBackground(ProgressionScreenView.Direction.Previous);
                UpdateNavigationState();
            }
        }

        void HandlePlaySelected()
        {
            // Play acts only when a ProgressionMapViewMediator is found under this object. It
            // reports the transition with the player's faction, then asks the map to select its
            // first playable node.
            ProgressionMapViewMediator mediator = GetComponentInChildren<ProgressionMapViewMediator>();
            if (null != mediator)
            {
                TransitionStartSignal.Dispatch(UIBehaviorTransitionTrackerScreen.Map, GameConfig.PlayerSelectionData.Faction.ToString());
                mediator.SelectFirstPlayableNode();
            }
        }

        void HandleNextSelected()
        {
            if (false == View.IsTransitioning && Model.HasNext())
            {
                Model.Next();
                AddCurrentBackground(ProgressionScreenView.Direction.Next);
                UpdateNavigationState();
            }
        }

        /// <summary>
        /// Called after every move, so each button hides once that end of the progression is
        /// reached.
        /// </summary>
        void UpdateNavigationState()
        {
            View.SetHasNext(Model.HasNext());
            View.SetHasPrevious(Model.HasPrevious());
        }
    }
}
