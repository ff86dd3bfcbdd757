/*
 * Mediator that connects the hero quest panel controller to the feature toggle and the new-quest
 * signal. On registration it either hides the controller when the HeroQuests toggle is off or
 * builds the panels and listens for new quests, and every new quest then triggers a full panel
 * rebuild. On removal the listener is taken off again.
 */
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestPanelControllerMediator : Mediator
    {
        [Inject]
        public HeroQuestPanelController Controller { private get; set; }
        
        [Inject]
        public HeroQuestPanelCreator PanelCreator { private get; set; }

        [Inject]
        public IHeroQuestProgressService QuestProgressService { private get; set; }

        [Inject]
        public FeatureTogglesInterface Toggles { private get; set; }

        [Inject]
        public NewQuestAvailableSignal NewQuestAvailableSignal { private get; set; }
        
        public override void OnRegister()
        {
            base.OnRegister();
            // When the toggle is off the controller is deactivated and no listener is added, so
            // the panels are never built.
            if (!Toggles.IsEnabled("HeroQuests"))
            {
                Controller.gameObject.SetActive(false);
                return;
            }

            // Init runs before the listener is added, so the first rebuild always finds the panels
            // and the creator already set.
            Controller.Init(PanelCreator, QuestProgressService);

            NewQuestAvailableSignal.AddListener(this.OnNewQuestAvailable);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            
            NewQuestAvailableSignal.RemoveListener(this.OnNewQuestAvailable);
        }

        /// <summary>
        /// The quest id is not used; any new quest rebuilds every panel.
        /// </summary>
        public void OnNewQuestAvailable(string questId)
        {
            Controller.RefreshPanels(QuestProgressService);
        }
    }
}
