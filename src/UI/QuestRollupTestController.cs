/*
 * Test harness that runs a QuestRollupPresentationController against a HudView with locally
 * created reward signals. Awake wires the signals, seeds the gem and silver counters, builds the
 * controller and queues every test presentation. StartPresentation then begins playback. Reward
 * signals only raise target amounts, and Update moves each displayed counter one unit per frame
 * toward its target.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Quests;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class QuestRollupTestController : MonoBehaviour
    {
        public QuestRollupScreenView QuestRollupScreenView;
        public GameObject QuestPanelPrefab;
        public QuestPanelConfig QuestPanelConfig;
        public HudView TestHudView;
        public List<QuestRollupQuestPresentation> TestPresentations = new List<QuestRollupQuestPresentation>();

        private QuestRollupPresentationController Controller;
        private readonly AnimateGemIncreaseSignal TestAnimateGemIncreaseSignal = new AnimateGemIncreaseSignal();
        private readonly AnimateSilverIncreaseSignal TestAnimateSilverIncreaseSignal = new AnimateSilverIncreaseSignal();

        private int TestGemAmount = 100;
        private int TargetGemAmount = 100;
        private int TestSilverAmount = 999;
        private int TargetSilverAmount = 999;
        
        public void Awake()
        {
            TestAnimateGemIncreaseSignal.AddListener(HandleAnimateGemIncrease);
            TestAnimateSilverIncreaseSignal.AddListener(HandleAnimateSilverIncrease);
            TestHudView.GemCounterView.SetGemCount(TestGemAmount);
            TestHudView.SilverCounterView.SetSilverCount(TestSilverAmount);

            var rewardTweenUtil = new QuestRewardTweenTweenUtil()
            {
                HudView = TestHudView,
                AnimateGemIncreaseSignal = TestAnimateGemIncreaseSignal,
                AnimateSilverIncreaseSignal = TestAnimateSilverIncreaseSignal
            };
            Controller = new QuestRollupPresentationController(QuestRollupScreenView, QuestPanelPrefab, QuestPanelConfig, rewardTweenUtil);
            // Once all rewards are collected the controller goes straight on to the new-quest
            // roll-ins.
            Controller.OnAllRewardsCollectedSignal.AddListener(Controller.StartNewQuestRollins);

            for (var i = 0; i < TestPresentations.Count; i++)
            {
                // IsNewQuest is derived from the presentation type before queuing, so the panel
                // data agrees with the type given in the list.
                TestPresentations[i].PanelData.IsNewQuest = TestPresentations[i].Type == QuestRollupQuestPresentationType.NewQuest;
                Controller.AddQuestPresentation(TestPresentations[i]);
            }
        }

        private void HandleAnimateGemIncrease(int gemCount)
        {
            // Only the target moves here; Update animates the shown count toward it.
            TargetGemAmount += gemCount;
        }
        
        private void HandleAnimateSilverIncrease(int silverCount)
        {
            TargetSilverAmount += silverCount;
        }

        private void Update()
        {
            // The counter advances by one per frame: a 25-gem reward from 100 shows 101 through
            // 125 over 25 frames.
            if (TargetGemAmount != TestGemAmount)
            {
                TestGemAmount++;
                TestHudView.GemCounterView.SetGemCount(TestGemAmount);
            }

            if (TargetSilverAmount != TestSilverAmount)
            {
                // Silver follows the same one-per-frame rule independently of gems.
                TestSilverAmount++;
                TestHudView.SilverCounterView.SetSilverCount(TestSilverAmount);
            }
        }

        public void StartPresentation()
        {
            Controller.StartPresentation();
        }
    }
}
