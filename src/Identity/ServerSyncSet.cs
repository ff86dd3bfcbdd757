/*
 * Groups data sync requests, starts each one through a per-type signal and reports one combined
 * result. Callers add requests with AddRequest and then call Sync. Serial requests run one at a
 * time in list order, while parallel requests all start at once. Each request reports back through
 * OnCompletion, which feeds HandleRequestCompletion, and InProgressRequestCount tracks how many
 * are still outstanding. When that count reaches zero, Finish hides the spinner and dispatches a
 * per-type status map; after a failed request at level Always the list is kept so RetrySync can
 * rerun only the failed ones, and otherwise the list is cleared.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.NetworkRequest;
using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	public class ServerSyncSet
	{
		/// <summary>
		/// Set when a request with level exactly Always fails; it stops further serial starts and
		/// makes Finish keep the request list for RetrySync.
		/// </summary>
		bool HasRequestThatMustBeRetried;
		/// <summary>
		/// Started requests not yet completed; Finish runs when it drops back to zero.
		/// </summary>
		int InProgressRequestCount;
		/// <summary>
		/// Makes AddRequest and Sync throw while a run is underway; Finish, Reset and RetrySync
		/// clear it.
		/// </summary>
		bool SyncInProgress;

		/// <summary>
		/// Pairs the show and hide dispatches so that Finish sends hide only after a show was sent.
		/// </summary>
		bool NetworkSpinnerRequested;

		/// <summary>
		/// Dispatched once per finished run: true when a retry is needed, plus the last status of
		/// each data type.
		/// </summary>
		public readonly Signal<bool, ServerSyncResults>
			SetFinishedWithNeedsRetryFlagAndResultsSignal =
				new Signal<bool, ServerSyncResults>();

		/// <summary>
		/// Kept in insertion order, which is the order serial requests run in.
		/// </summary>
		readonly List<StatefulSyncRequest> Requests = new List<StatefulSyncRequest>();

		[Inject] public ChannelLogger ChannelLogger { get; set; }
		[Inject] public ShowScreenBlockingNetworkRequestSpinnerSignal ShowNetworkRequestSpinnerSignal { get; set; }

		[Inject] public HideScreenBlockingNetworkRequestSpinnerSignal HideNetworkRequestSpinnerSignal { get; set; }

		[Inject] public SyncPlayerInventorySignal SyncPlayerInventorySignal { get; set; }

		[Inject] public SyncUserSignal SyncUserSignal { get; set; }

		[Inject] public SyncQuestsSignal SyncQuestsSignal { get; set; }

		[Inject] public SyncPvPSignal SyncPvPSignal { get; set; }

		[Inject] public SyncDecksSignal SyncDecksSignal { get; set; }

		[Inject] public SyncPurchaseHistorySignal SyncPurchaseHistorySignal { get; set; }

		public virtual void AddRequest(SyncDataType syncDataType, SyncLevelRequired syncLevelRequired, bool serial)
		{
			CheckSyncInProgress();

			// Each request holds a reference to this set so that its OnCompletion can report back
			// here.
			var request = new StatefulSyncRequest
				{ DataType = syncDataType, LevelRequired = syncLevelRequired, Serial = serial, ServerSyncSet = this, SyncStatus = SyncStatus.NotTried };
			ChannelLogger.LogDebug("PERSISTENCE", "[AddRequest] {0}".Fmt(request));
			Requests.Add(request);
		}

		public virtual void Sync()
		{
			CheckSyncInProgress();
			SyncInProgress = true;
			// With nothing added, the set finishes at once and still dispatches the finished
			// signal, with empty results.
			if (Requests.Count == 0)
			{
				ChannelLogger.LogWarning("PERSISTENCE", "Sync called when nothing to sync");
				Finish();
			}
			else
			{
				CheckForStartNetworkSpinner();
				// Only the first serial request starts here; each later one starts when the
				// previous one completes. The count is held above zero while starting so a
				// request that completes inside its dispatch cannot finish the set early.
				InProgressRequestCount++;
				StartNextSerialRequest();
				StartAllParallelRequests();
				InProgressRequestCount--;
				// If every started request completed inside its dispatch, the count is zero here
				// and the set finishes now; otherwise the last completion finishes it.
				CheckForDone();
			}
		}

		private void CheckSyncInProgress()
		{
			if (SyncInProgress)
			{
				throw new InvalidOperationException("Sync already in progress");
			}
		}

		/// <summary>
		/// The blocking spinner is shown only while some not-yet-tried request has level Always or
		/// above, and Finish hides it.
		/// </summary>
		void CheckForStartNetworkSpinner()
		{
			if (!NetworkSpinnerRequested
			    && HasRequestThatMustSucceed())
			{
				ShowNetworkRequestSpinnerSignal.Dispatch();
				NetworkSpinnerRequested = true;
			}
		}

		bool HasRequestThatMustSucceed()
		{
			foreach (var request in Requests)
			{
				if (request.LevelRequired >= SyncLevelRequired.Always
				    && request.SyncStatus == SyncStatus.NotTried)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Only failed requests go back to NotTried, so succeeded ones are not sent again;
		/// SyncInProgress is cleared first so Sync passes its check.
		/// </summary>
		public virtual void RetrySync()
		{
			foreach (var request in Requests)
			{
				if (request.SyncStatus == SyncStatus.Failed)
				{
					request.SyncStatus = SyncStatus.NotTried;
				}
			}

			HasRequestThatMustBeRetried = false;
			SyncInProgress = false;
			Sync();
		}

		void StartNextSerialRequest()
		{
			var nextSerialRequest = GetNextNotTriedSerialRequest();
			if (nextSerialRequest != null)
			{
				StartRequest(nextSerialRequest);
			}
		}

		/// <summary>
		/// Returns the first NotTried serial request in list order; with serial A then B, Sync
		/// starts A, and A's completion starts B.
		/// </summary>
		StatefulSyncRequest GetNextNotTriedSerialRequest()
		{
			foreach (var request in Requests)
			{
				if (request.Serial == true && request.SyncStatus == SyncStatus.NotTried)
				{
					return request;
				}
			}

			return null;
		}

		/// <summary>
		/// Runs only from Sync, which holds the count above zero, so a request that completes
		/// inside Dispatch cannot finish the set and empty the list during this loop.
		/// </summary>
		void StartAllParallelRequests()
		{
			foreach (var request in Requests)
			{
				if (request.Serial == false && request.SyncStatus == SyncStatus.NotTried)
				{
					StartRequest(request);
				}
			}
		}

		void StartRequest(StatefulSyncRequest request)
		{
			// Status and count change before dispatch, so a handler that completes at once finds
			// the InProgress status OnCompletion requires, and its decrement is balanced.
			request.SyncStatus = SyncStatus.InProgress;
			InProgressRequestCount++;
			DispatchRequest(request);
		}

		void DispatchRequest(StatefulSyncRequest request)
		{
			ChannelLogger.LogDebug("PERSISTENCE", "[DispatchRequest] {0}".Fmt(request));
			// Each data type maps to one injected signal; a type not listed throws
			// ArgumentException out through StartRequest.
			switch (request.DataType)
			{
				case SyncDataType.PlayerInventory:
					SyncPlayerInventorySignal.Dispatch(request);
					break;
				case SyncDataType.User:
					SyncUserSignal.Dispatch(request);
					break;
				case SyncDataType.PvP:
					SyncPvPSignal.Dispatch(request);
					break;
				case SyncDataType.PurchaseHistory:
					SyncPurchaseHistorySignal.Dispatch(request);
					break;
				case SyncDataType.Quests:
					SyncQuestsSignal.Dispatch(request);
					break;
				case SyncDataType.Decks:
					SyncDecksSignal.Dispatch(request);
					break;
				default: throw new ArgumentException("Unhandled SyncDataType: {0}".Fmt(request.DataType));
			}
		}

		void HandleRequestCompletion(StatefulSyncRequest request)
		{
			// Runs after OnCompletion has set the request's final status.
			InProgressRequestCount--;
			if (request.SyncStatus == SyncStatus.Failed
			    && request.LevelRequired == SyncLevelRequired.Always)
			{
				HasRequestThatMustBeRetried = true;
			}

			// After a must-retry failure, no further serial request starts, but parallel ones
			// already started still complete; a parallel completion never starts a serial one.
			if (!HasRequestThatMustBeRetried && request.Serial)
			{
				StartNextSerialRequest();
			}

			CheckForDone();
		}

		void CheckForDone()
		{
			if (InProgressRequestCount == 0)
			{
				Finish();
			}
		}

		void Finish()
		{
			if (NetworkSpinnerRequested)
			{
				NetworkSpinnerRequested = false;
				HideNetworkRequestSpinnerSignal.Dispatch();
			}

			if (HasRequestThatMustBeRetried)
			{
				// In the retry case the list and statuses stay as they are, so RetrySync can reset
				// just the failed requests.
				SyncInProgress = false;
				SetFinishedWithNeedsRetryFlagAndResultsSignal.Dispatch(true,
					CreateSyncStatusListFromCurrentRequests());
			}
			else
			{
				// Results are taken before Reset clears the list they are built from.
				var finishedSyncStatusList = CreateSyncStatusListFromCurrentRequests();
				Reset();
				SetFinishedWithNeedsRetryFlagAndResultsSignal.Dispatch(false, finishedSyncStatusList);
			}
		}

		/// <summary>
		/// Keyed by data type, so when two requests share a type the later one in the list wins.
		/// </summary>
		ServerSyncResults CreateSyncStatusListFromCurrentRequests()
		{
			var results = new ServerSyncResults();
			for (var i = 0; i < Requests.Count; i++)
			{
				results.SyncResults[Requests[i].DataType] = Requests[i].SyncStatus;
			}

			return results;
		}

		void Reset()
		{
			Requests.Clear();
			HasRequestThatMustBeRetried = false;
			InProgressRequestCount = 0;
			SyncInProgress = false;
		}


		protected class StatefulSyncRequest : SyncRequest
		{
			public SyncDataType DataType;
			public SyncStatus SyncStatus;
			public ServerSyncSet ServerSyncSet;
			public bool Serial;

			public override void OnCompletion(bool success)
			{
				// Rejects a second completion, or completion of a request that was never started.
				if (SyncStatus != SyncStatus.InProgress)
				{
					throw new InvalidOperationException("Request is not InProgress");
				}

				SyncStatus = success ? SyncStatus.Succeeded : SyncStatus.Failed;
				ServerSyncSet.HandleRequestCompletion(this);
			}

			public override string ToString()
			{
				return string.Format("{0}: [DataType: {1} LevelRequired: {2} SyncStatus: {3} Serial: {4}]",
					GetType(), DataType, LevelRequired, SyncStatus, Serial);
			}
		}
	}
}
