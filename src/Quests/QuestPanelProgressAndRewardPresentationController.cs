/*
 * Presents quest panel progress and then reward collection, and raises a signal at each stage:
 * progress animation start (with its presentation), collect button shown, each reward collected,
 * and all rewards collected. StartPresentation reports through a callback, and
 * FinishCollectingRewards and CleanUp close out the sequence.
 */
using System;
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public interface QuestPanelProgressAndRewardPresentationController
    {
        void StartPresentation(Action onComplete);

        strange.extensions.signal.impl.Signal<QuestRollupQuestPresentation> OnProgressAnimationStarted { get; }
        strange.extensions.signal.impl.Signal OnCollectButtonShownSignal { get; }

        void StartCollectingRewards();
        strange.extensions.signal.impl.Signal OnRewardCollectedSignal { get; }
        
        strange.extensions.signal.impl.Signal OnAllRewardsCollectedSignal { get; }

        void FinishCollectingRewards();

        void CleanUp();
    }
    
}
