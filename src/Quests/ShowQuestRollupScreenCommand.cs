/*
 * Builds a quest rollup context and replaces the current screen with the rollup screen.
 * Presentations come first from the game over progress model, then from unseen quests not in that
 * model, and both are appended to the same list in that order.
 */
using strange.extensions.command.impl;
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Social;

namespace BravoNor.Quests
{
    public class ShowQuestRollupScreenCommand : Command
    {
        [Inject]
        public PrefabListLoadableScreenWithContext ScreenRequest { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public GameOverQuestRollupPresentationGenerator GameOverQuestRollupPresentationGenerator { private get; set; }

        public override void Execute()
        {
            QuestRollupScreenContext context = new QuestRollupScreenContext();

            GameOverQuestRollupPresentationGenerator.GeneratePresentationsFromGameOverProgressModel(context.Presentations);
            GameOverQuestRollupPresentationGenerator.GeneratePresentationsFromUnseenQuestsThatAreNotInProgressModel(context.Presentations);

            ScreenRequest.Context = context;

            ScreenRequest.PrefabPaths.Add("Prefabs/UI/QuestRollupScreen");
            ScreenRequest.Name = "QuestRollupScreen";
            // The HUD shows gem and silver counts, hides settings, chat and the quest marker, and
            // disallows interaction. The screen uses a fade and the end of game reward presence.
            ScreenRequest.ScreenConfig = new ScreenConfig { HudConfig = new TopHudConfig() { DisallowInteraction = true, ShowSettingsButton = false, ShowChatIcon = false, ShowGemCount = true, ShowQuestsMarker = false, ShowSilverCount = true} , UseFade = true, Presence = HeroesPresenceKey.EndOfGameRewardFlow };
            ScreenLoader.ReplaceScreenAsync(ScreenRequest);
        }
    }
}
