/*
 * Shows rewards on top of an empty overlay and calls back when done. Execute retains the command,
 * pushes the EmptyOverlay screen and starts the rewards coordinator with the quest rewards title
 * key. When the coordinator reports completion, the overlay is popped, the callback runs and the
 * command is released.
 */
using System;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.GameOver;

namespace BravoNor.Quests
{
	public class ShowRewardsSignal : strange.extensions.signal.impl.Signal<Rewards, Action> {}

	public class ShowRewardsCommand : HeroesCommand
	{
        public const string QUEST_REWARD_TITLE_KEY = "HERO_QUESTS_REWARDS_TITLE";

        [Inject]
        public Rewards Rewards { private get; set; }

        [Inject]
        public Action Callback { private get; set; }

        [Inject]
        public PrefabListLoadableScreen EmptyScreen { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public RewardsCoordinator RewardsCoordinator { private get; set; }

        public override void Execute()
        {
            Retain();

            ShowOverlay();
            RewardsCoordinator.Start(Rewards, QUEST_REWARD_TITLE_KEY, HandleRewardCompleted);
        }

        private void ShowOverlay()
        {
            this.EmptyScreen.Name = "EmptyOverlay";
            this.EmptyScreen.ScreenConfig = new ScreenConfig { UseFade = true };
            this.EmptyScreen.PrefabPaths.Add("Prefabs/UI/EmptyOverlay");

            ScreenLoader.OverlayScreenAsync(this.EmptyScreen);
        }

        /// <summary>
        /// PopScreen removes the overlay before the callback runs. Release comes last, so the
        /// command stays retained until the callback returns.
        /// </summary>
        private void HandleRewardCompleted()
        {
            ScreenLoader.PopScreen();

            Callback();
            Release();
        }
    }
}
