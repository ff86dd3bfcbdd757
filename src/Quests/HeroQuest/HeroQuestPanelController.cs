/*
 * Unity view that fills a scroll list with one panel per hero quest chain. Init loads the chain
 * progresses from the service, asks the creator for a panel under the scroll content for each one,
 * and then sorts the collected panels. RefreshPanels destroys the current panels and runs Init
 * again, so Init must have run once to set the creator and the list.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestPanelController : View
    {
        [SerializeField]
        public ScrollRect ScrollView;

        private HeroQuestPanelCreator PanelCreator;
        /// <summary>
        /// Rebuilt on every Init with a capacity equal to the number of chains; RefreshPanels uses
        /// it to find the panels to destroy.
        /// </summary>
        private List<HeroQuestPanelView> Panels;
        
        /// <summary>
        /// Created once with the controller and reused for every rebuild.
        /// </summary>
        private readonly HeroQuestPanelSorter PanelSorter = new HeroQuestPanelSorter();

        public void Init(HeroQuestPanelCreator creator, IHeroQuestProgressService questProgressService)
        {
            PanelCreator = creator;
            
            var heroQuests = questProgressService.LoadHeroQuestProgresses();
            
            CreatePanels(heroQuests);
        }

        void CreatePanels(IList<HeroQuestChainProgress> heroQuests)
        {
            var numQuests = heroQuests.Count;
            Panels = new List<HeroQuestPanelView>(numQuests);
            
            var parent = ScrollView.content.gameObject;
            
            for (int i = 0; i < numQuests; i++)
            {
                var questProgress = heroQuests[i];
                var panel = PanelCreator.CreatePanelWithCurrentProgress(questProgress, parent.transform);
                SetupPanel(panel);
            }
            
            // Sorting happens only after every panel has been created and added.
            PanelSorter.Sort(Panels);
        }

        void SetupPanel(HeroQuestPanelView panel)
        {
            Panels.Add(panel);
        }

        /// <summary>
        /// Each old panel's GameObject is destroyed before Init replaces the list, so no panel
        /// stays behind.
        /// </summary>
        public void RefreshPanels(IHeroQuestProgressService questProgressService)
        {
            foreach (var oldPanel in Panels)
            {
                Destroy(oldPanel.gameObject);
            }
            
            Init(PanelCreator, questProgressService);
        }
    }
}
