/*
 * Unloads the assets behind every mapped view, then the boards. Card views go to CardUnloader, and
 * player views have their hero view unloaded through HeroUnloader. Any other view type is skipped.
 */
using BravoNor.Application;
using System.Collections.Generic;
using BravoNor.MapEditor;
using BravoNor.Common;
using BravoNor.Game;

namespace BravoNor.Game 
{
    public class UnloadAllGameAssetsCommand : strange.extensions.command.impl.Command
    {
        [Inject] public EntityViewMapper ViewMap { private get; set; }
        [Inject] public CardAssetUnloader CardUnloader { private get; set; }
        [Inject] public HeroAssetUnloader HeroUnloader { private get; set; }
        [Inject] public BoardAssetUnloader BoardUnloader { private get; set; }

        public override void Execute() 
        {
            UnloadMappedViews();
            UnloadBoards();
        }

        private void UnloadBoards()
        {
            BoardUnloader.UnloadBoards();
        }

        private void UnloadMappedViews()
        {
            List<ViewObject> allViews = ViewMap.GetAllViews();
            for (int index = 0; index < allViews.Count; index++)
            {
                UnloadView(allViews[index]);
            }
        }

        private void UnloadView(ViewObject view)
        {
            // A card view returns early, so it never reaches the player view test.
            CardView cardView = view as CardView;
            if (cardView != null) 
            {
                CardUnloader.UnloadAssets(cardView);
                return;
            }

            PlayerView playerView = view as PlayerView;
            if (playerView != null) 
            {
                HeroUnloader.UnloadHero(playerView.GetHeroView());
            }
        }
        
    }
}
