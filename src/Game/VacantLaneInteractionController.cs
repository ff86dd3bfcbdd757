/*
 * Handles card-drop interaction on a lane where only the back spot can be targeted. The three
 * setters wire in the view, overlay controller and highlight provider, sharing the view and
 * provider with an internal hover controller, and must all run before Start. Start subscribes to
 * hover events, shows the back highlight and starts hover observation. Stop reverses these and
 * hides the combat overlay, and Cancel does the same as Stop.
 */
using BravoNor.Core.Data;
using UnityEngine;
using BravoNor.Application;
using BravoNor.Utilities;
using BravoNor.Game;

namespace BravoNor.Game
{
    public class VacantLaneInteractionController : LaneInteractionController
    {
        private LaneViewComponent View;
        private LaneCombatOverlayController CombatOverlayController;
        /// <summary>
        /// Created with the controller and given its view and highlight provider through SetView
        /// and SetHighlightProvider.
        /// </summary>
        private readonly LaneHighlightHoverController HoverController = new LaneHighlightHoverController();
        private LaneViewElementProvider ViewElementProvider;

        public void SetView(LaneViewComponent view)
        {
            View = view;
            HoverController.View = view;
        }

        public void SetOverlayController(LaneCombatOverlayController controller)
        {
            CombatOverlayController = controller;
        }

        public void SetHighlightProvider(LaneViewElementProvider viewElementProvider)
        {
            ViewElementProvider = viewElementProvider;
            HoverController.ViewElementProvider = viewElementProvider;
        }

        public void Start()
        {
            View.HoverState.EnterBackSpot.AddListener(HandleEnterBackSpot);
            View.HoverState.ExitBackSpot.AddListener(HandleExitBackSpot);
            View.HoverState.ExitLane.AddListener(HandleExitLane);

            ViewElementProvider.GetBackHighlight().Show();
            HoverController.StartObservingBackSpot();
        }

        public void Stop()
        {
            RemoveViewListeners();
            CombatOverlayController.Hide();

            ViewElementProvider.GetBackHighlight().Hide();
            HoverController.StopObservingBackSpot();
        }

        public void Cancel()
        {
            this.Stop();
        }

        /// <summary>
        /// Positions over the back highlight map to BackSpot; every other position gives None.
        /// </summary>
        public LaneUIPosition GetOrderAt(Vector2 position)
        {
            LaneHighlight backHighlight = ViewElementProvider.GetBackHighlight();
            return backHighlight.Overlaps(position) ? LaneUIPosition.BackSpot : LaneUIPosition.None;
        }

        /// <summary>
        /// Mirrors the three subscriptions made in Start.
        /// </summary>
        private void RemoveViewListeners()
        {
            View.HoverState.EnterBackSpot.RemoveListener(HandleEnterBackSpot);
            View.HoverState.ExitBackSpot.RemoveListener(HandleExitBackSpot);
            View.HoverState.ExitLane.RemoveListener(HandleExitLane);
        }

        /// <summary>
        /// Leaving the lane or the back spot hides the overlay that entering the back spot shows.
        /// </summary>
        private void HandleExitLane()
        {
            CombatOverlayController.Hide();
        }

        private void HandleEnterBackSpot()
        {
            CombatOverlayController.ShowCombatForPlayingCardAt(LaneUIPosition.FrontSpot);
        }

        private void HandleExitBackSpot()
        {
            CombatOverlayController.Hide();
        }
    }
}
