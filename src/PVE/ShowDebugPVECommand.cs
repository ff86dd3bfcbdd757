using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.PVE
{
	/// <summary>
	/// Shows the debug map of every PvE node over the current screen.
	/// </summary>
	public class ShowDebugPVECommand : HeroesCommand
	{
		private const string PREFAB_PATH = "Prefabs/UI/Cheats/DebugProgressionMap";

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public PrefabListLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			Screen.PrefabPaths.Add(PREFAB_PATH);
			Screen.Name = "DebugProgressionMap";
			ScreenLoader.OverlayScreenAsync(Screen);
		}
	}
}
