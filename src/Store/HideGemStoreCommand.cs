/*
 * Closes the out-of-currency store only when it is the top screen, so any other screen on top is
 * left alone.
 */
using BravoNor.Application;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Store
{
	public class HideGemStoreCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		public override void Execute()
		{
			string topScreenName = ScreenLoader.GetTopScreen().Name;

			if (topScreenName == "OutOfCurrencyStore")
			{
				ScreenLoader.PopScreen();
			}
		}
	}
}
