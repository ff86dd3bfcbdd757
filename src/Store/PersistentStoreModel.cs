/*
 * Plain mutable flags for persistent store visibility, loading and offer waiting.
 */
namespace BravoNor.Store
{
	public class PersistentStoreModel
	{
		public bool PersistentStoreVisible;

		public bool IsLoading;

		public bool IsWaitingForOffers;
	}
}
