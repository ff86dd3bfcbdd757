/*
 * Strange mediation view whose Show call activates the attached Unity game object.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
namespace BravoNor.SplashScreen
{
	public class FatalErrorView : View
	{
		public FatalErrorView()
		{
		}
		public void Show()
		{
			base.gameObject.SetActive(true);
		}
	}
}
