using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Starts a new user's PvE rating at the configured initial rating. Tags add their delta, so
    /// the difference to the current value is tagged.
    /// </summary>
    public class InitializePveEloCommand : HeroesCommand
    {
        private const string INITIAL_PVE_ELO_GATS_KEY = "InitialPvEElo";
        private const int DEFAULT_INITIAL_PVE_ELO = 1000;

        [Inject] public UserService UserService { private get; set; }
        [Inject] public GatsClientInterface GatsClient { private get; set; }

        public override void Execute()
        {
            int initialElo = GatsClient.GetIntegerProperty(INITIAL_PVE_ELO_GATS_KEY, DEFAULT_INITIAL_PVE_ELO);
            UserService.Tag(UserTag.EloPve, initialElo - UserService.GetTagValue(UserTag.EloPve));
            UserService.Save();
        }
    }
}
