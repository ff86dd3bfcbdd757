namespace BravoNor
{
	/// <summary>
	/// A load that finishes later through a callback; cancelling it keeps the callback from running.
	/// </summary>
	public interface ResourceLoadRequest
	{
		void Cancel();

		bool IsCanceled();
	}
}
