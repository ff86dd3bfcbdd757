namespace BravoNor.Common
{
    /// <summary>
    /// Tells views which of the game's situations they are shown in, from the screens loaded.
    /// </summary>
    public class ViewConfigurator
    {
        [Inject] public ScreenLoader ScreenLoader { private get; set; }

        public bool IsInGame()
        {
            return IsScreenLoaded(ScreenName.GAME);
        }

        public bool IsOpeningPacks()
        {
            return IsScreenLoaded(ScreenName.PACK_OPENING_SCREEN);
        }

        private bool IsScreenLoaded(string screenName)
        {
            ScreenGrid grid = ScreenLoader.GetScreenGrid();
            for (int i = 0; i < grid.GetNumberOfActiveLayers(); i++)
            {
                if (grid.GetLayer(i).ScreenRequests.Exists(screen => screen.Name == screenName))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
