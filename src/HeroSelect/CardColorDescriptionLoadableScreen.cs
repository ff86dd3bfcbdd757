/*
 * Screen loader hook that gives the chosen card color to each instantiated prefab that has a color
 * description view; prefabs without that component are left untouched.
 */
using BravoNor.Common;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.HeroSelect
{
	public class CardColorDescriptionLoadableScreen : PrefabListLoadableScreen
    {
        public CardColor CardColor;

		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			var screen = instantiatedObject.GetComponent<CardColorDescriptionScreenView>();

			if (screen != null)
			{
				screen.SetCardColor(CardColor);
			}
		}
    }
}
