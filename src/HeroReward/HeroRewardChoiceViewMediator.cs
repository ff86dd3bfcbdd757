/*
 * Answers the view's ReadySignal by showing Config's hero ids. It answers HeroChosenSignal by
 * adding the chosen hero to the local inventory, popping the screen and telling
 * GameOverFlowCoordinator that the hero reward screen is done.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.GameOver;
using BravoNor.Inventory;
using strange.extensions.mediation.impl;

namespace BravoNor.HeroReward
{
    /// <summary>
    /// The picked hero joins the player's heroes; the screen closes and the game over flow goes
    /// on.
    /// </summary>
    public class HeroRewardChoiceViewMediator : Mediator
    {
        [Inject]
        public HeroRewardChoiceView View { private get; set; }
        [Inject]
        public AddHeroesToLocalPlayerInventorySignal AddHeroesToLocalPlayerInventorySignal { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void OnRegister()
        {
            View.ReadySignal.AddListener(HandleReady);
            View.HeroChosenSignal.AddListener(HandleHeroChosen);
        }

        public override void OnRemove()
        {
            View.ReadySignal.RemoveListener(HandleReady);
            View.HeroChosenSignal.RemoveListener(HandleHeroChosen);
        }

        private void HandleReady()
        {
            View.ShowHeroes(View.Config.HeroIds);
        }

        private void HandleHeroChosen(string heroId)
        {
            // The signal takes a list, so the single chosen hero is wrapped in a one-item list.
            AddHeroesToLocalPlayerInventorySignal.Dispatch(new List<string> { heroId });
            // The screen is popped before the game over flow is told to move on.
            ScreenLoader.PopScreen();
            GameOverFlowCoordinator.HeroRewardScreenShowed();
        }
    }
}
