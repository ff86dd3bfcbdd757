/*
 * Builds a slash-separated name path from below parent down to child; for example,
 * Root/Panel/Button relative to Root gives "Panel/Button", and a child equal to its parent gives
 * an empty string.
 */
using UnityEngine;


namespace BravoNor.Utilities
{
	public class GameObjectPathUtility
	{
		public static GameObjectPathUtility GetInstance()
		{
			return new GameObjectPathUtility();
		}

		public virtual string GetRelativePath(GameObject parent, GameObject child)
		{
			if (child == parent)
			{
				return string.Empty;
			}
			string path = child.name;
			Transform tp = child.transform.parent;
			// If parent is not an ancestor, the walk runs up to the scene root and the path
			// includes every ancestor.
			while (tp != null && tp != parent.transform)
			{
				path = tp.name + "/" + path;
				tp = tp.transform.parent;
			}
			return path;
		}
	}
}
