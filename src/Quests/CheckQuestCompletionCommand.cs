/*
 * Acts on a quest's freshly computed progression state. Reaching the goal announces completion,
 * except for feature-unlock quests, and may start the queued quest popups. A rollover state is
 * reset to in progress and reported as progress. Any other state leaves the quest untouched.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Application;
using BravoNor.Engine;
namespace BravoNor.Quests
{
	public class CheckQuestCompletionCommand : HeroesCommand
	{
		[Inject]
		public string QuestId { private get; set; }

		/// <summary>
		/// Passed unchanged to the completed signal; the out-of-game and cheat commands dispatch
		/// this check with false.
		/// </summary>
		[Inject]
		public bool TapToComplete { private get; set; }

		[Inject]
		public QuestCompletedSignal QuestCompletedSignal { private get; set; }

		[Inject]
		public QuestProgressedSignal QuestProgressedSignal { private get; set; }

		[Inject]
		public QuestProgressUtils QuestProgressUtils { private get; set; }

		[Inject]
		public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }


		[Inject]
		public QuestProgressProvider QuestProgressProvider { private get; set; }

		[Inject]
		public ShowQuestPopupsFromQueueSignal ShowQuestPopupsFromQueueSignal { private get; set; }

		[Inject]
		public Engine.ChannelLogger Logger { private get; set; }

		public override void Execute()
		{
			var progressionState = QuestProgressUtils.GetUpdatedProgressionState(QuestId);
			
			if (progressionState == QuestProgression.ProgressionState.GoalReached)
			{
				Logger.LogVerbose("QUESTS", $"Quest '{QuestId}' completed");
				
				// Feature-unlock quests skip the completed signal but can still start the popup
				// queue below.
				if(!QuestDefinitionUtils.IsFeatureUnlockQuest(QuestId))
				{
					Logger.LogVerbose("QUESTS", "Dispatching QuestCompletedSignal");
					QuestCompletedSignal.Dispatch(QuestId, TapToComplete);
				}

				if (QuestDefinitionUtils.DoesQuestCompletionStartQuestToastQueue(QuestId))
				{
					Logger.LogVerbose("QUESTS", "Dispatching ShowQuestPopupsSignal");
					// The callback is empty, so nothing runs once the popups finish.
					ShowQuestPopupsFromQueueSignal.Dispatch(() => {
					});
				}
			}
			else if (progressionState == QuestProgression.ProgressionState.Rollover)
			{
				// The state is set back to in progress before the progressed signal goes out, with
				// false as its second argument.
				QuestProgressProvider.SetQuestProgressionState(QuestId, QuestProgression.ProgressionState.InProgress);
				QuestProgressedSignal.Dispatch(QuestId, false);
			}
		}
	}
}
