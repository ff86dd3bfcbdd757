/*
 * On register, the mediator publishes the view to BoardViewLookup and wires the hand controller
 * and state machine to the local hand. It turns the fight button, AI indicator, scrim and surprise
 * indicator off, then subscribes its listeners; OnRemove unsubscribes the same set. Card and lane
 * taps become drag events on the hand state machine, so tap selection reuses the drag states, and
 * a lane tap also dispatches a PlayCardSignal.
 */
using BravoNor.Core.Animation;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// Joins the board to the match: the record processors find the board through the lookup,
    /// and the local player's taps become plays: tap a card of the hand to pick it up (again to put
    /// it back), tap a lane to play it there, tap the fight button to end the phase.
    /// </summary>
    public class GameViewMediator : Mediator
    {
        [Inject]
        public GameView View { private get; set; }

        [Inject]
        public BoardViewLookup BoardViews { private get; set; }

        [Inject]
        public CardInHandController HandController { private get; set; }

        [Inject]
        public CardInHandStateMachine HandStateMachine { private get; set; }

        [Inject]
        public DragModel DragModel { private get; set; }

        [Inject]
        public PlayCardSignal PlayCardSignal { private get; set; }

        [Inject]
        public EndTurnSignal EndTurnSignal { private get; set; }

        [Inject]
        public LocalPlayerTurnSignal LocalPlayerTurnSignal { private get; set; }

        [Inject]
        public ShowScrimSignal ShowScrimSignal { private get; set; }

        [Inject]
        public EnableSurprisePhaseSignal EnableSurprisePhaseSignal { private get; set; }

        [Inject]
        public ShowAiProgressIndicatorSignal ShowAiProgressIndicatorSignal { private get; set; }

        public override void OnRegister()
        {
            // Set first, so the lookup holds this view before anything else here runs.
            BoardViews.GameView = View;
            HandController.SetView(View.LocalHand);
            // The controller gets its view before the state machine is initialized with that
            // controller.
            HandStateMachine.Initialize(HandController);
            View.SetEndTurnEnabled(false);
            View.SetAiThinking(false);
            View.ShowScrim(false);
            View.SetSurprisePhaseIndicatorVisible(false);
            View.EndTurnButton.onClick.AddListener(EndTurnSignal.Dispatch);
            View.LaneTappedSignal.AddListener(HandleLaneTapped);
            View.LocalHand.CardTappedSignal.AddListener(HandleCardTapped);
            LocalPlayerTurnSignal.AddListener(View.SetEndTurnEnabled);
            ShowScrimSignal.AddListener(View.ShowScrim);
            EnableSurprisePhaseSignal.AddListener(HandleSurprisePhaseEnabled);
            ShowAiProgressIndicatorSignal.AddListener(View.SetAiThinking);
        }

        public override void OnRemove()
        {
            View.EndTurnButton.onClick.RemoveListener(EndTurnSignal.Dispatch);
            View.LaneTappedSignal.RemoveListener(HandleLaneTapped);
            View.LocalHand.CardTappedSignal.RemoveListener(HandleCardTapped);
            LocalPlayerTurnSignal.RemoveListener(View.SetEndTurnEnabled);
            ShowScrimSignal.RemoveListener(View.ShowScrim);
            EnableSurprisePhaseSignal.RemoveListener(HandleSurprisePhaseEnabled);
            ShowAiProgressIndicatorSignal.RemoveListener(View.SetAiThinking);
            // Cleared only while it still points at this view, so a newer view registered
            // meanwhile is not unset.
            if (BoardViews.GameView == View)
            {
                BoardViews.GameView = null;
            }
        }

        private void HandleCardTapped(int cardId)
        {
            // Computed before the release event is sent, because it decides between putting the
            // card back and picking up a new one. With nothing held (-1), tapping 5 picks up 5.
            // With 5 held, tapping 5 only releases it. With 5 held, tapping 7 releases 5 and then
            // picks up 7.
            bool wasSelected = View.LocalHand.GetDraggedCardId() == cardId;
            if (View.LocalHand.GetDraggedCardId() != -1)
            {
                HandStateMachine.Event(CardInHandStateMachine.DragEvent.OnDragReleased);
            }
            if (!wasSelected)
            {
                // Stored before OnDragStarted is sent, so the drag model already names the card
                // when the event arrives.
                DragModel.CardEntityId = cardId;
                HandStateMachine.Event(CardInHandStateMachine.DragEvent.OnDragStarted);
            }
        }

        private void HandleLaneTapped(int laneIndex)
        {
            // A lane tap with no held card does nothing.
            if (View.LocalHand.GetDraggedCardId() == -1)
            {
                return;
            }
            int cardId = DragModel.CardEntityId;
            HandStateMachine.Event(CardInHandStateMachine.DragEvent.OnDragOverPlayfield);
            // The two events go in drag order: over the playfield, then released. The id read
            // above goes into the request whatever these events do to the drag model.
            HandStateMachine.Event(CardInHandStateMachine.DragEvent.OnDragReleased);
            PlayCardSignal.Dispatch(new PlayCardRequest { CardEntityId = cardId, LaneIndex = laneIndex });
        }

        private void HandleSurprisePhaseEnabled()
        {
            View.SetSurprisePhaseIndicatorVisible(true);
        }
    }
}
