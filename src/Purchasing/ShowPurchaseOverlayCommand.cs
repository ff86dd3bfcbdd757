/*
 * Puts up the store wait-spinner prefab as a screen named PurchaseOverlay, using the blocking
 * overlay call where the store screens here use the async one.
 */
using BravoNor.Common;
using BravoNor.Application;

namespace BravoNor.Purchasing
{
	public class ShowPurchaseOverlayCommand : HeroesCommand
	{ 
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }
		[Inject]
		public PrefabListLoadableScreen Screen { private get; set; }
		
		public override void Execute()
		{
            Screen.PrefabPaths.Add("Prefabs/UI/Store/StoreWaitSpinner");
            Screen.Name = "PurchaseOverlay";
			ScreenLoader.OverlayScreenBlocking(Screen);
		}
	}
}
