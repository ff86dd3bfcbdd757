/*
 * Opens the automated game player as a screen: it adds the player prefab path to the injected list
 * screen, names it, and hands it to the screen loader.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Cheats.Automation
{
    public class ShowAutomatedGameCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }
        
        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/Cheats/AutomatedGamePlayer");
            Screen.Name = "AutomatedGamePlayer";
            
            ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
        }
    }
}
