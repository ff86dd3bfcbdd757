/*
 * Coordinates loading and showing one Draper interstitial through a state machine over Idle,
 * LoadingToWait, LoadingToShow and LoadedAndWaiting. Public calls only raise events: Load records
 * the placement and raises LoadRequested, ShowWhenReady raises ShowRequested, ShowIfReady stores a
 * callback and raises ShowIfReadyRequested, and PreventShowing raises DisableRequested. Transition
 * actions request ads, show the interstitial, or end a ShowIfReady at once as not clicked. Only
 * the most recent load call feeds its LoadSucceeded or LoadFailed back. Init must run first.
 */
using JetBrains.Annotations;
using LanroNix.DraperClient;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Draper
{
    [UsedImplicitly]
    public class HeroesDraperInterstitialCoordinatorImpl : HeroesDraperInterstitialCoordinator
    {
        [Inject]
        public HeroesDraperClient Draper { private get; set; }
        
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        
        /// <summary>
        /// Placement used by every RequestAds; Load sets it before raising LoadRequested so the
        /// action sees the new name.
        /// </summary>
        private string LastRequestedPlacementName;

        /// <summary>
        /// Counts load requests; each callback compares its own number with this to tell whether a
        /// newer load has started.
        /// </summary>
        private int LoadCallsMade;

        /// <summary>
        /// Callback for the next show. Only ShowIfReady sets it and Load clears it, so a
        /// ShowWhenReady after Load shows with a null callback, which HeroesDraperClient replaces
        /// with an empty delegate.
        /// </summary>
        private ShowCompletedDelegate InterstitialShownCallback;
        private GenericStateMachine<InterstitialCoordinatorState, InterstitialCoordinatorEvent> InterstitialStateMachine;

        [PostConstruct]
        public void Init()
        {
            InterstitialStateMachine = BuildInterstitialStateMachine();
        }

        public InterstitialCoordinatorState GetCurrentState()
        {
            return InterstitialStateMachine.CurrentState;
        }

        /// <summary>
        /// State and event pairs not added below, such as ShowRequested while Idle or
        /// DisableRequested while LoadedAndWaiting, get no handler here, and what happens then is
        /// up to GenericStateMachine.
        /// </summary>
        private GenericStateMachine<InterstitialCoordinatorState, InterstitialCoordinatorEvent> BuildInterstitialStateMachine()
        {
            var stateMachine = new GenericStateMachine<InterstitialCoordinatorState, InterstitialCoordinatorEvent>
            {
                ChannelLogger = ChannelLogger,
                LogChannel = "DRAPER"
            };

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.Idle, 
                InterstitialCoordinatorEvent.LoadRequested, 
                InterstitialCoordinatorState.LoadingToWait, 
                RequestAds
            );
            
            // can't show because they haven't asked for a request yet
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.Idle, 
                InterstitialCoordinatorEvent.ShowIfReadyRequested, 
                InterstitialCoordinatorState.Idle, 
                ActAsIfShowCompletedWithoutClick
            );

            // A load that finishes with no show pending keeps the ad ready until ShowRequested or
            // ShowIfReadyRequested arrives.
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToWait, 
                InterstitialCoordinatorEvent.LoadSucceeded, 
                InterstitialCoordinatorState.LoadedAndWaiting,
                () => {}
            );
            
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToWait, 
                InterstitialCoordinatorEvent.LoadFailed, 
                InterstitialCoordinatorState.Idle,
                () => {}
            );
            
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToWait, 
                InterstitialCoordinatorEvent.ShowRequested, 
                InterstitialCoordinatorState.LoadingToShow,
                () => {}
            );
            
            // if they call Load again while we are LoadingToWait, then we start over, i know this seems weird
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToWait,
                InterstitialCoordinatorEvent.LoadRequested,
                InterstitialCoordinatorState.LoadingToWait,
                RequestAds);
            
            // can't show because we haven't fetched the show yet
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToWait, 
                InterstitialCoordinatorEvent.ShowIfReadyRequested, 
                InterstitialCoordinatorState.LoadingToWait, 
                ActAsIfShowCompletedWithoutClick
            );

            // The deferred show runs as soon as the load succeeds and the machine returns to Idle,
            // so a later show needs a new Load.
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToShow, 
                InterstitialCoordinatorEvent.LoadSucceeded, 
                InterstitialCoordinatorState.Idle, 
                RequestShow
            );
            
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToShow, 
                InterstitialCoordinatorEvent.LoadFailed, 
                InterstitialCoordinatorState.Idle,
                () => {}
            );

            // PreventShowing cancels only the pending show; the load keeps going, and its success
            // then lands in LoadedAndWaiting.
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToShow, 
                InterstitialCoordinatorEvent.DisableRequested, 
                InterstitialCoordinatorState.LoadingToWait,
                () => {}
            );
            
            // if they call Load again while we are LoadingToShow, then we start over, i know this seems weird
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToShow, 
                InterstitialCoordinatorEvent.LoadRequested, 
                InterstitialCoordinatorState.LoadingToWait, 
                RequestAds
            );

            // Both show events from LoadedAndWaiting show the loaded ad and return to Idle.
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadedAndWaiting, 
                InterstitialCoordinatorEvent.ShowRequested, 
                InterstitialCoordinatorState.Idle, 
                RequestShow
            );

            // just show it, they used ShowIfReady
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadedAndWaiting, 
                InterstitialCoordinatorEvent.ShowIfReadyRequested, 
                InterstitialCoordinatorState.Idle, 
                RequestShow
            );

            // Loading again gives up the ready ad and starts a new request.
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadedAndWaiting, 
                InterstitialCoordinatorEvent.LoadRequested, 
                InterstitialCoordinatorState.LoadingToWait, 
                RequestAds
            );
            
            return stateMachine;
        }

        /// <summary>
        /// The callback is cleared before the event, so a ShowIfReady callback from an earlier
        /// round is never used for the new load.
        /// </summary>
        public void Load(string placementName)
        {
            LastRequestedPlacementName = placementName;
            
            InterstitialShownCallback = null;

            InterstitialStateMachine.Event(InterstitialCoordinatorEvent.LoadRequested);
        }

        /// <summary>
        /// Pre-incrementing gives each request its own number; the third load gets 3, and the
        /// closure keeps that number for HandleLoadCallback.
        /// </summary>
        private void RequestAds()
        {
            var myLoadCallNumber = ++LoadCallsMade;
            Draper.Load(LastRequestedPlacementName, (loadSucceeded) => HandleLoadCallback(loadSucceeded, myLoadCallNumber));
        }

        /// <summary>
        /// If loads 1 and 2 are both in flight, only load 2's callback raises an event, and load
        /// 1's result is ignored whenever it arrives.
        /// </summary>
        private void HandleLoadCallback(bool loadSucceeded, int loadCallNumber)
        {
            // kind of hacky but concurrent callback takes precedence (whether thats success or fail) over the earlier request
            if (loadCallNumber == LoadCallsMade)
            {
                InterstitialStateMachine.Event(loadSucceeded ? InterstitialCoordinatorEvent.LoadSucceeded : InterstitialCoordinatorEvent.LoadFailed);
            }
        }

        /// <summary>
        /// Unlike ShowIfReady, it keeps no callback, and if the ad is still loading it waits for
        /// the load instead of giving up.
        /// </summary>
        public void ShowWhenReady()
        {
            ChannelLogger.LogDebug("DRAPER",
                $"ShowWhenReady called while LastRequestedPlacementName is: {LastRequestedPlacementName}");
            InterstitialStateMachine.Event(InterstitialCoordinatorEvent.ShowRequested);
        }

        public void ShowIfReady(ShowCompletedDelegate adCompleteCallback = null)
        {
            ChannelLogger.LogDebug("DRAPER",
                $"ShowIfReady called while LastRequestedPlacementName is: {LastRequestedPlacementName}");
            InterstitialShownCallback = adCompleteCallback;
            InterstitialStateMachine.Event(InterstitialCoordinatorEvent.ShowIfReadyRequested);
        }

        private void RequestShow()
        {
            Draper.ShowInterstitial(InterstitialShownCallback);
        }

        /// <summary>
        /// Reports a ShowIfReady that could not show as finished without a click, then clears the
        /// callback so it fires once. With no callback it does nothing.
        /// </summary>
        private void ActAsIfShowCompletedWithoutClick()
        {
            if (InterstitialShownCallback == null)
            {
                return;
            }
            
            InterstitialShownCallback(false);
            InterstitialShownCallback = null;
        }

        public void PreventShowing()
        {
            ChannelLogger.LogDebug("DRAPER",
                $"PreventShowing called while LastRequestedPlacementName is: {LastRequestedPlacementName}");
            InterstitialStateMachine.Event(InterstitialCoordinatorEvent.DisableRequested);
        }
    }
}
