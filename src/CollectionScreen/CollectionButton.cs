/*
 * The view raises TapSignal on a tap unless interaction is disabled. The mediator listens for that
 * signal, reports a landing-screen-to-collection UI-behavior telemetry event, and then dispatches
 * ShowCollectionScreenSignal.
 */
using BravoNor.CopernicusEvents;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.CollectionScreen
{
	/// <summary>
	/// Register tap on Collection Button and sends a signal to show the collection screens.
	/// </summary>
	public class CollectionButtonView : View
	{
		[HideInInspector]
		public Signal TapSignal = new Signal();
		private bool InteractionDisabled = false;

		public void SetInteractionDisabled(bool disable)
		{
			InteractionDisabled = disable;
		}

		public void HandleTap()
		{
			// While interaction is disabled, taps are dropped, so neither the telemetry event nor
			// the navigation happens.
			if (InteractionDisabled) return;
			TapSignal.Dispatch();
		}
	}

	public class CollectionButtonViewMediator : Mediator
	{
		[Inject]
		public CollectionButtonView CollectionButtonView { private get; set; }

		[Inject]
		public ShowCollectionScreenSignal ShowCollectionScreenSignal { private get; set; }

		[Inject]
		public ReportUIBehaviorTelemetrySignal ReportUIBehaviorTelemetrySignal { private get; set; }

		public override void OnRegister()
		{
			CollectionButtonView.TapSignal.AddListener(HandleTap);
		}

		private void HandleTap()
		{
			// Telemetry is reported before the collection screen is requested.
			ReportLandingScreenToCollectionViewUIBehaviorCopernicusEvent();
			ShowCollectionScreenSignal.Dispatch();
		}

		private void ReportLandingScreenToCollectionViewUIBehaviorCopernicusEvent()
		{
			// This is an entry event, so TimeEngaged is 0 and no subtype is set.
			CopernicusUIBehaviorEvent uiBehaviorEvent = new CopernicusUIBehaviorEvent
			{
				EntrySource = UIBehaviorEntrySource.LandingScreen,
				Subtype = null,
				TimeEngaged = 0,
				Type = UIBehaviorType.Collection
			};

			ReportUIBehaviorTelemetrySignal.Dispatch(uiBehaviorEvent);
		}
	}
}
