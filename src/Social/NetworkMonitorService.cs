/*
 * Polls the native network status once a second on an injected coroutine runner and dispatches the
 * lost or restored signals only when the status changes. The offline flag is seeded at
 * construction, so the first poll compares against a real reading rather than the field's default.
 * StartMonitor stores the running routine so StopMonitor can stop that same routine and clear it.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using BravoNor.Engine.Utilities;
using BravoNor.Common;
using System.Collections;

namespace BravoNor.Social
{
	public class NetworkLostSignal : Signal { }

	public class NetworkRestoredSignal : Signal { }

	public class SocialNetworkMonitorService : INetworkMonitorService
	{
		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }

		[Inject]
		public NimbleNetwork NimbleNetworkWrapper { private get; set; }

		[Inject]
		public NetworkLostSignal NetworkLostSignal { private get; set; }

		[Inject]
		public NetworkRestoredSignal NetworkRestoredSignal { private get; set; }

		private bool IsOffline = false;

		private IEnumerator monitorRoutine;

		[PostConstruct]
		public void PostConstruct()
		{
			UpdateNetworkStatus();
		}

		public void StartMonitor()
		{
			monitorRoutine = CheckNetworkStatus();
			RoutineRunner.StartCoroutine(monitorRoutine);
		}

		public void StopMonitor()
		{
			if (monitorRoutine != null)
			{
				RoutineRunner.StopCoroutine(monitorRoutine);
				monitorRoutine = null;
			}
		}

		private IEnumerator CheckNetworkStatus()
		{
			while (true)
			{
				// Snapshot taken before refreshing: if it was false and is now true, the lost
				// signal fires; if it was true and is still true, nothing fires.
				bool wasOffline = IsOffline;
				UpdateNetworkStatus();

				if (!wasOffline && IsOffline)
				{
					OnNetworkLost();
				}
				else if (wasOffline && !IsOffline)
				{
					OnNetworkRestored();
				}

				yield return new WaitForSeconds(1f);
			}
		}

		private void UpdateNetworkStatus()
		{
			// Any status other than OK counts as offline.
			IsOffline = NimbleNetworkWrapper.GetNetworkStatus() != NimbleBridge_Network.NimbleBridge_Network_Status.OK;
		}

		private void OnNetworkLost()
		{
			NetworkLostSignal.Dispatch();
		}

		private void OnNetworkRestored()
		{
			NetworkRestoredSignal.Dispatch();
		}
	}
}
