using BravoNor.Common;
using UnityEngine;

namespace BravoNor
{
	/// <summary>
	/// A screen on the ScreenLoader's stack: the loadable screen and the root object its prefabs are
	/// created under. The root starts transparent; it is shown when it is added to its layer.
	/// </summary>
	public class ScreenRequest
	{
		public readonly string Name;
		public readonly LoadableScreen Request;
		public readonly GameObject RootGameObject;

		public ScreenRequest(LoadableScreen request, GameObject parent)
		{
			Request = request;
			Name = request.GetName();
			RootGameObject = new GameObject(Name, typeof(RectTransform), typeof(CanvasGroup));
			RootGameObject.GetComponent<CanvasGroup>().alpha = 0f;
			if (parent != null)
			{
				RootGameObject.transform.SetParent(parent.transform, false);
			}
		}

		/// <summary>
		/// Blocks or lets through input to the whole screen, then tells the screen.
		/// </summary>
		public void SetIsInteractive(bool isInteractive)
		{
			if (RootGameObject != null)
			{
				CanvasGroup canvasGroup = RootGameObject.GetComponent<CanvasGroup>();
				canvasGroup.interactable = isInteractive;
				canvasGroup.blocksRaycasts = isInteractive;
			}
			if (isInteractive)
			{
				Request.OnScreenInteractive();
			}
			else
			{
				Request.OnScreenNotInteractive();
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
