using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Game
{
    /// <summary>
    /// Replaces every screen (a finished match and its game-over screens too) with the match
    /// screen, whose context sets up and starts the match GameConfig describes.
    /// </summary>
    public class ShowGameCommand : HeroesCommand
    {
        public const string GAME_SCREEN_NAME = "Game";
        public const string GAME_PREFAB_PATH = "Prefabs/UI/Game/Game";

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        public override void Execute()
        {
            GameConfig.IsGameInProgress = true;
            Screen.PrefabPaths.Add(GAME_PREFAB_PATH);
            Screen.Name = GAME_SCREEN_NAME;
            ScreenLoader.PopAllAndShow(Screen);
        }
    }
}
