using BravoNor.Purchasing;
using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Drops the oldest deferred purchase. There is deliberately no entry that switches on the
	/// cheat purchase flow or approves a deferred purchase: nothing in the menu may complete a
	/// purchase without the store.
	/// </summary>
	public class PurchasingDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject]
		public CheatDenyNextDeferredPurchaseSignal DenyNextDeferredPurchaseSignal { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry("Purchasing/Deny Next Deferred Purchase", DenyNextDeferredPurchaseSignal.Dispatch);
		}
	}
}
