/*
 * Acts as the screen shell for the deck editor. It holds the prefab, parent and config that its
 * mediator uses to build the editor, turns button presses into signals, and shows or hides the HUD
 * buttons and the confirmation screen. Signals are created along with the view, so listeners can
 * attach before anything dispatches. Each show and text method does nothing when its object is not
 * assigned.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.DeckEditor
{
	public class DeckEditorInstantiatingView : View
	{
		/// <summary>
		/// The mediator passes this to the controller to dispatch once the extra loads finish; both
		/// the mediator and DeckEditorLoadableScreen listen to it.
		/// </summary>
		public Signal OnDeckEditorLoadedSignal = new Signal();
		public Signal OnTransitionFinishedSignal = new Signal();
		public Signal OnScreenInteractiveSignal = new Signal();
		public Signal OnScreenNotInteractiveSignal = new Signal();
		public Signal OnBackButtonPressed = new Signal();
		public Signal OnStoreButtonPressed = new Signal();
		public Signal OnSaveAndLeaveButtonPressed = new Signal();
		public Signal OnStayButtonPressed = new Signal();
		public Signal OnAutobuildButtonPressed = new Signal();

		public CardScreenView DeckEditorPrefab;
		public RectTransform DeckEditorParent;
		/// <summary>
		/// Set by DeckEditorLoadableScreen after instantiation, which overwrites any value stored
		/// on the prefab.
		/// </summary>
		public CardScreenConfig CardScreenConfig;

		public GameObject RootHudButtonsGameObject;
		public GameObject RootConfirmationScreenGameObject;
		public TextMeshProUGUI ConfirmationScreenCardCounter;


		public string DefaultAutoDeckbuilderTheme;

		public void HandleBackButtonPressed()
		{
			OnBackButtonPressed.Dispatch();
		}

		public void HandleStoreButtonPressed()
		{
			OnStoreButtonPressed.Dispatch();
		}

		public void HandleSaveAndLeaveButtonPressed()
		{
			OnSaveAndLeaveButtonPressed.Dispatch();
		}

		public void HandleStayButtonPressed()
		{
			OnStayButtonPressed.Dispatch();
		}

		public void HandleAutobuildButtonPressed()
		{
			OnAutobuildButtonPressed.Dispatch();
		}

		public void ShowConfirmationScreen(bool setShown)
		{
			if (RootConfirmationScreenGameObject != null)
			{
				RootConfirmationScreenGameObject.SetActive(setShown);
			}
		}

		public void ShowHudButtons(bool setShown)
		{
			if (RootHudButtonsGameObject != null)
			{
				RootHudButtonsGameObject.SetActive(setShown);
			}
		}

		public void SetConfirmationScreenCardCountText(string text, int count, int max)
		{
			if (ConfirmationScreenCardCounter != null)
			{
				// text is a TextMeshPro format string whose {0} and {1} placeholders receive count
				// and max.
				ConfirmationScreenCardCounter.SetText(text, count, max);
			}
		}
	}
}
