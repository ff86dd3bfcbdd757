/*
 * Holds the screens a transition will remove and tears them all down in one pass. For each screen,
 * its request's OnDestroy runs first, and then the lifecycle manager destroys its root object.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
	/// <summary>
	/// The screens a transition removes; they are destroyed once the transition has covered them.
	/// </summary>
	public class ScreenDestroyer
	{
		private readonly List<ScreenRequest> ScreensToDestroy;
		private readonly ObjectLifecycleManager ObjectLifecycleManager;

		public ScreenDestroyer(List<ScreenRequest> screensToDestroy, ObjectLifecycleManager objectLifecycleManager)
		{
			ScreensToDestroy = screensToDestroy;
			ObjectLifecycleManager = objectLifecycleManager;
		}

		public bool Contains(ScreenRequest screen)
		{
			// A null screen answers false before the list is searched.
			return screen != null && ScreensToDestroy.Contains(screen);
		}

		public void DestroyOldScreens()
		{
			foreach (ScreenRequest screen in ScreensToDestroy)
			{
				screen.Request.OnDestroy();
				ObjectLifecycleManager.Destroy(screen.RootGameObject);
			}
		}

		public override string ToString()
		{
			return string.Join(", ", ScreensToDestroy);
		}
	}
}
