namespace BravoNor.UI
{
	/// <summary>
	/// Indicates which objects are visible and which aren't, so that their ILayoutElements can be disabled for maximum layout rebuild performance.
	/// BE SUPER CAREFUL ABOUT USING THIS AND MAKE SURE TO RESPECT THE LISTING ORDER OF VERTICAL VISIBILITY HANDLERS
	/// </summary>
	public interface VerticalVisibilityHandler
	{
		/// <summary>
		/// Provides the top and bottom edges of the current viewport, in world space coordinates.
		/// </summary>
		/// <param name="top"></param>
		/// <param name="bottom"></param>
		void OnVisibilityChanged(float top, float bottom);

		/// <summary>
		/// Called after OnVisibilityChanged to release objects outside the latest top and bottom
		/// bounds before visible ones are reacquired.
		/// </summary>
		void RelinquishInvisibleObjects();
		/// <summary>
		/// Acquires objects inside the last reported bounds.
		/// </summary>
		void AcquireVisibleObjects();
	}
}
