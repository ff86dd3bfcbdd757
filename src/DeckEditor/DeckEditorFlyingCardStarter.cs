/*
 * Animates a pooled card frame from one card's slot in the deck editor to another slot or to a
 * canvas point. A caller first captures the source card, which stores its RectTransform, width and
 * display configuration. It then captures either a target card or an arbitrary location, and
 * finally calls StartFlight. A single FlyingUiObjectController is built in the constructor and
 * reused for every flight, and the flying frame goes back to the pool when its flight ends.
 */
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFlyingCardStarter
	{
		private readonly DeckEditorView DeckEditorView;
		private readonly CollectionCardFrameViewPool CollectionCardFrameViewPool;

		/// <summary>
		/// Set by CaptureSourceCard and applied to the pooled frame in StartFlight, so the source
		/// must be captured before any flight starts.
		/// </summary>
		private CollectionCardFrameViewConfiguration ViewConfiguration;
		private RectTransform SourceRectTransform;
		private RectTransform TargetRectTransform;
		private readonly FlyingUiObjectController FlightController;
		/// <summary>
		/// Kept so that CaptureArbitraryLocation can offset the target point by half the source
		/// card's width.
		/// </summary>
		private float CapturedSourceCardWidth;

		public DeckEditorFlyingCardStarter(DeckEditorView deckEditorView,
			CollectionCardFrameViewPool collectionCardFrameViewPool)
		{
			DeckEditorView = deckEditorView;
			CollectionCardFrameViewPool = collectionCardFrameViewPool;
			FlightController = CreateNewDeckEditorFlyingCardController();
		}

		public void CaptureSourceCard(int sourceCardViewId)
		{
			var sourceCardGroup = DeckEditorView.CardScreenPanelManager.GetCardGroupView(sourceCardViewId);
			var sourceCardHolder = sourceCardGroup.GetCardHolder(sourceCardViewId);
			SourceRectTransform = sourceCardHolder.GetComponent<RectTransform>();
			CapturedSourceCardWidth = SourceRectTransform.sizeDelta.x;
			ViewConfiguration = sourceCardGroup.GetViewConfiguration(sourceCardViewId);
			// The configuration later applied to the flying frame is set to enabled with its count
			// hidden, whatever the source slot shows.
			ViewConfiguration.Disabled = false;
			ViewConfiguration.ShowCount = false;
		}

		public void CaptureTargetCard(int targetCardViewId)
		{
			var targetCardGroup = DeckEditorView.CardScreenPanelManager.GetCardGroupView(targetCardViewId);
			TargetRectTransform = targetCardGroup.GetCardHolder(targetCardViewId).GetComponent<RectTransform>();
			FlightController.TrackTargetRectTransform(TargetRectTransform);
		}

		public void CaptureArbitraryLocation(Vector2 canvasLocation)
		{
			// Shifts the point left by half the captured width: for a width of 200 and a location
			// of (500, 300), the tracked target is (400, 300).
			var middleSourceLoation = new Vector2(canvasLocation.x - CapturedSourceCardWidth / 2,
				canvasLocation.y);
			FlightController.TrackSpecificTarget(middleSourceLoation);
		}

		public void StartFlight(float flightTime, float fadeOutTime, LeanTweenType tweenType)
		{
			var flyingView = CollectionCardFrameViewPool.GetCardFrameView();
			ViewConfiguration.Apply(flyingView);
			FlightController.SetSourceGameObject(flyingView.gameObject, SourceRectTransform)
				.SetFlightStyle(flightTime, tweenType)
				.SetFadeOut(fadeOutTime);
			// When the flight finishes, the frame is returned to the pool and the returned cards
			// are deactivated.
			FlightController.StartFlight(() => { CleanUpCardFlight(flyingView); });
		}

		private FlyingUiObjectController CreateNewDeckEditorFlyingCardController()
		{
			var flyingCardControllerObject = new GameObject("FlightController");
			// Parented without keeping world position, so the object sits in the view's local
			// space.
			flyingCardControllerObject.transform.SetParent(DeckEditorView.gameObject.transform, false);
			var flyingCardController = flyingCardControllerObject.AddComponent<FlyingUiObjectController>();
			var canvas = DeckEditorView.GetComponentInParent<Canvas>();
			flyingCardController.SetOverlayCanvas(canvas);
			return flyingCardController;
		}

		private void CleanUpCardFlight(CollectionCardFrameView flyingView)
		{
			CollectionCardFrameViewPool.ReturnCardFrameView(flyingView);
			CollectionCardFrameViewPool.DeactivateReturnedCards();
		}
	}
}
