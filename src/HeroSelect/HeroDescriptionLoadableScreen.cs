/*
 * Screen loader hook that assigns the hero config held in HeroParams to each instantiated prefab
 * that has a hero description view; other prefabs are skipped.
 */
using UnityEngine;
using BravoNor.Common;
using BravoNor.Core.Data;

namespace BravoNor.HeroSelect
{
	public class HeroDescriptionLoadableScreen : PrefabListLoadableScreen
    {
        public HeroConfig HeroParams;

		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			var heroDescriptionScreenView = instantiatedObject.GetComponent<HeroDescriptionScreenView>();

			if (heroDescriptionScreenView != null)
			{
				heroDescriptionScreenView.HeroConfig = HeroParams;
			}
		}
    }
}
