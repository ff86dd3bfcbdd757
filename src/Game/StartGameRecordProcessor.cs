/*
 * Reads both hero entity ids when the record is processed but leaves the board setup to a queued
 * change. SetUpHero binds each id to the local or opponent player view according to GameModel. It
 * sets the view's entity id, shows the maximum health from the entity model and gives it hero art
 * from the selection data or the current node. It then maps the view so that later lookups by id
 * find it.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Puts both heroes on the board with their art and health.
    /// </summary>
    public class StartGameRecordProcessor : AnimatedRecordProcessor
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber NodeConfigGrabber { private get; set; }

        [Inject]
        public HeroViewFromGuidFactory HeroViewFactory { private get; set; }

        public override void ProcessRecord(DataBagRecord record)
        {
            // PlayerID gives the first hero and TargetID the second. SetUpHero picks local or
            // opponent itself, so the order of the two calls does not decide which side each hero
            // lands on.
            int plantHero = record.GetEntityId(RecordKey.PlayerID);
            int zombieHero = record.GetEntityId(RecordKey.TargetID);
            QueueChange(() =>
            {
                SetUpHero(plantHero);
                SetUpHero(zombieHero);
            });
        }

        private void SetUpHero(int heroId)
        {
            GameView view = BoardViews.GameView;
            PlayerViewComponent playerView = GameModel.IsLocalPlayer(heroId) ? view.LocalPlayer : view.OpponentPlayer;
            playerView.SetEntityId(heroId);
            // Shows the Health component's Max rather than a current value.
            playerView.SetHealth(EntityModel.GetEntityById(heroId).GetComponent<Health>().Max);
            playerView.SetHeroView(HeroViewFactory.CreateHeroView(GetHeroId(GameModel.IsLocalPlayer(heroId)), null));
            ViewMapper.MapView(heroId, playerView);
        }

        /// <summary>
        /// A side that did not choose a hero plays the battle node's.
        /// </summary>
        private string GetHeroId(bool isLocal)
        {
            PlayerSelectionData selection = isLocal ? GameConfig.PlayerSelectionData : GameConfig.OpponentSelectionData;
            // A null selection and an empty hero id both fall back to the node config.
            if (selection != null && !string.IsNullOrEmpty(selection.HeroId))
            {
                return selection.HeroId;
            }
            // The fallback needs a current node config; the same local flag picks its player or
            // opponent config.
            NodeConfig node = NodeConfigGrabber.GrabCurrentConfig();
            return isLocal ? node.PlayerConfig.HeroId : node.OpponentConfig.HeroId;
        }
    }
}
