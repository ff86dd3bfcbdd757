/*
 * Builds the quest entries of the debug menu as path/node pairs appended to a caller's list; a "/"
 * in a path nests the entry under a submenu. Most entries are added at once and wire clicks or
 * edits to injected signals, QuestProvider cheats or user tag writes. The last step starts an
 * asynchronous load of the data asset manifest, and the "Assign Random" entries are appended only
 * when that load succeeds. QuestFileLoadedSignal fires after either load outcome and marks the
 * list as complete. Callers must wait for it before reading the list.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Quests;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BravoNor.Application;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class QuestDebugEntrySetBuilder
    {
        [Inject]
        public UserService UserService { private get; set; }
        [Inject]
        public HeroesQuestSettings HeroesQuestSettings {private get;  set; }
        [Inject]
        public DebugResetQuestsSignal DebugResetQuestsSignal { private get; set; }
        [Inject]
        public DebugResetHeroQuestsSignal DebugResetHeroQuestsSignal { private get; set; }
        [Inject]
        public DebugGrantHeroQuestSignal DebugGrantHeroQuestSignal { private get; set; }
        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get;  set; }
        [Inject]
        public DebugSetQuestLinearProgressionSignal DebugSetQuestProgressSignal { private get; set; }
        [Inject]
        public QuestProvider QuestProvider { private get; set; }
        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }
        [Inject]
        public CheatCompleteQuestSignal CheatCompleteQuestSignal { private get; set; }
        [Inject]
        public FilePaths FilePaths { private get; set; }
        [Inject]
        public TextFileLoader TextFileLoader { private get; set; }
        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public QueueQuestPopupsFromCondensedQuestRecordHistorySignal QueueQuestPopupsFromCondensedQuestRecordHistorySignal { private get; set; }
        [Inject]
        public ShowQuestPopupsFromQueueSignal ShowQuestPopupsFromQueueSignal { private get; set; }
        [Inject]
        public ClearQuestRecordHistorySignal ClearQuestRecordHistorySignal { private get; set; }
	    [Inject]
	    public PlayerInventoryHolder PlayerInventoryHolder { get; set; }
        [Inject]
        public ShowGenericMessageBoxSignal ShowGenericMessageBoxSignal { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public IHeroQuestChainDataService HeroQuestChainDataService { private get; set; }

        /// <summary>
        /// Dispatched once per manifest load, after the success or failure handler has added its
        /// entries.
        /// </summary>
        public Signal QuestFileLoadedSignal =  new Signal();

        /// <summary>
        /// Holds the caller's list so the load handlers can append to it later; each BuildSet call
        /// replaces it.
        /// </summary>
        private ICollection<KeyValuePair<String, DebugEntryNode>> TargetSet;

        public void BuildSet(List<KeyValuePair<String, DebugEntryNode>> entries)
        {
            AddQuestEntries(entries);
        }

        private void AddQuestEntries(ICollection<KeyValuePair<String, DebugEntryNode>> targetSet)
        {
            // With no user loaded nothing is added and no file load starts, so
            // QuestFileLoadedSignal does not fire for this call.
            if(!UserService.IsUserLoaded())
            {
                return;
            }

            TargetSet = targetSet;

            // Each ticker entry starts at the tag's current value, and an edit writes the new
            // absolute value back through UnsafeSetTagValue.
            var updateZombieQuestTickerEntry = new IntDataDebugEntryNode();
            updateZombieQuestTickerEntry.Data = UserService.GetTagValue(UserTag.QUEST_INFO_TICKER_PLANT);
            updateZombieQuestTickerEntry.ValueChangedSignal.AddListener((updatedValue) => UnsafeSetTagValue(UserTag.QUEST_INFO_TICKER_PLANT, updatedValue));
            var updateZombieEventPathName = "Quests/Plant Games";
            PushEntry(TargetSet, updateZombieEventPathName, updateZombieQuestTickerEntry);

            var updatePlantQuestTickerEntry = new IntDataDebugEntryNode();
            updatePlantQuestTickerEntry.Data = UserService.GetTagValue(UserTag.QUEST_INFO_TICKER_ZOMBIE);
            updatePlantQuestTickerEntry.ValueChangedSignal.AddListener((updatedValue) => UnsafeSetTagValue(UserTag.QUEST_INFO_TICKER_ZOMBIE, updatedValue));
            var updatePlantEventPathName = "Quests/Zombie Games";
            PushEntry(TargetSet, updatePlantEventPathName, updatePlantQuestTickerEntry);

            var popQuestQueueEntry = new NotifierDebugEntryNode();
            popQuestQueueEntry.Clicked.AddListener(() =>
            {
                // Queues popups for hero and non-hero quests, shows them, then clears the record
                // history. The "DONT CLEAR" entry below skips the clear step, so the same history
                // can be shown again.
                QueueQuestPopupsFromCondensedQuestRecordHistorySignal.Dispatch(new QueuePopupsFromRecordHistoryParams { QueueHeroQuests = true, QueueNonHeroQuests = true });
                ShowQuestPopupsFromQueueSignal.Dispatch(() => { });
                ClearQuestRecordHistorySignal.Dispatch();
            });
            var popPathName = "Quests/Show Popup Queue";
            PushEntry(TargetSet, popPathName, popQuestQueueEntry);

            var popQuestQueueEntryDontClear = new NotifierDebugEntryNode();
            popQuestQueueEntryDontClear.Clicked.AddListener(() =>
            {
                QueueQuestPopupsFromCondensedQuestRecordHistorySignal.Dispatch(new QueuePopupsFromRecordHistoryParams { QueueHeroQuests = true, QueueNonHeroQuests = true });
                ShowQuestPopupsFromQueueSignal.Dispatch(() => { });
            });
            var popPathNameDontClear = "Quests/Show Popup Queue DONT CLEAR";
            PushEntry(TargetSet, popPathNameDontClear, popQuestQueueEntryDontClear);

            var clearProgressEntry = new NotifierDebugEntryNode();
            clearProgressEntry.Clicked.AddListener(() =>
            {
                DebugResetQuestsSignal.Dispatch();
            });
            var clearProgressPathName = "Quests/Clear Progress";
            PushEntry(TargetSet, clearProgressPathName, clearProgressEntry);

            var resetHeroQuestsEntry = new NotifierDebugEntryNode();
            resetHeroQuestsEntry.Clicked.AddListener(() =>
            {
                DebugResetHeroQuestsSignal.Dispatch();
            });
            var resetHeroQuestsPathName = "Quests/Reset Hero Quests";
            PushEntry(TargetSet, resetHeroQuestsPathName, resetHeroQuestsEntry);

            var enableQuestsEntry = new NotifierDebugEntryNode();
            enableQuestsEntry.Clicked.AddListener(() =>
            {
                HeroesQuestSettings.SetQuestsEnabled(true);
            });
            var enableQuestsPathName = "Quests/Enable";
            PushEntry(TargetSet, enableQuestsPathName, enableQuestsEntry);

            // The starting progress appears only in the path key; later choices change the node's
            // Name but not that key.
            int startingScore = QuestProgressUtils.GetLinearQuestProgress();
            // With 23, the node offers progress values 0 to 23 in the uGUI menu.
            var setQuestProgress = new QuestProgressionDebugEntryNode(23);
            // The first listener applies the chosen progress and the second renames the node, so
            // the label shows the last value chosen.
            setQuestProgress.SetProgressionSignal.AddListener(DebugSetQuestProgressSignal.Dispatch);
            setQuestProgress.SetProgressionSignal.AddListener(progressMade =>
                setQuestProgress.Name = string.Format("Set Progress ({0})", progressMade));

            var setProgressPathName = string.Format("Quests/Set Progress ({0})", startingScore);
            PushEntry(TargetSet, setProgressPathName, setQuestProgress);

            var activeQuests = QuestProvider.GetActiveQuests();
            foreach(var quest in activeQuests)
            {
                var completeQuestEntry = new NotifierDebugEntryNode();
                // The foreach variable is fresh on each iteration, so each entry completes its own
                // quest.
                completeQuestEntry.Clicked.AddListener(() => CheatCompleteQuestSignal.Dispatch(quest));
                var completeQuestPathName = string.Format("Quests/Complete {0}", quest);
                PushEntry(TargetSet, completeQuestPathName, completeQuestEntry);
            }

            var featureUnlockQuestIds = FeatureUnlockUtils.GetAllNotUnlockedFeatureUnlockQuests();
            foreach (var quest in featureUnlockQuestIds)
            {
                var queueFuqEntry = new NotifierDebugEntryNode();

                // Queues the feature unlock quest without completing it; "Complete All FUQ" below
                // queues and completes them all.
                queueFuqEntry.Clicked.AddListener(() => QuestProvider.DebugCheatQueueFeatureUnlockQuest(quest));
                var queueFuqPathName = string.Format("Quests/FU Queue/{0}", quest);
                PushEntry(TargetSet, queueFuqPathName, queueFuqEntry);
            }

	        var heroes = PlayerInventoryHolder.GetLocalPlayerInventory().Heroes;
	        foreach (string heroId in heroes.Keys)
	        {
	            // A null result from GetDataForHero is treated as a hero with no quest chains.
	            foreach (QuestChainJson quest in HeroQuestChainDataService.GetDataForHero(heroId) ?? new List<QuestChainJson>())
	            {
		            var grantHeroQuestEntry = new NotifierDebugEntryNode();
		            // A new HeroQuestInfo is built for each quest so each lambda dispatches its
		            // own hero and quest pair; hero "h1" with quest "q2" is listed at
		            // "Quests/Heroes - h1/Grant q2".
		            HeroQuestInfo heroConfig = default(HeroQuestInfo);
		            heroConfig.HeroId = heroId;
		            heroConfig.QuestId = quest.Id;
		            grantHeroQuestEntry.Clicked.AddListener(() => DebugGrantHeroQuestSignal.Dispatch(heroConfig));

		            string heroQuestPathName = string.Format("Quests/Heroes - {0}/Grant {1}", heroId, quest.Id);
		            PushEntry(TargetSet, heroQuestPathName, grantHeroQuestEntry);
	            }
            }

            var completeAllFuqEntry = new NotifierDebugEntryNode();
            completeAllFuqEntry.Clicked.AddListener(CompleteAllFuq);
            var completeAllFuqPathName = string.Format("Quests/Complete All FUQ/");
            PushEntry(this.TargetSet, completeAllFuqPathName, completeAllFuqEntry);

            var setRefreshTimerEntry = new NotifierDebugEntryNode();
            // Asks QuestProvider to set the next quest time one minute ahead. The callback shows a
            // message box with the response's ErrorDetail, and its button pops the screen.
            setRefreshTimerEntry.Clicked.AddListener(() => QuestProvider.DebugCheatSetNextAvailableMinutes(1, response =>
            {
                var msgParams = new GenericMessageBoxParameters
                {
                    ShowBackground = false,
                    MessageText = "Cheat FAILED\n\nResult: " + response.ErrorDetail,
                    ButtonText = "Bummer",
                    OnButtonTapped = ScreenLoader.PopScreen
                };

                ShowGenericMessageBoxSignal.Dispatch(msgParams);
            }));
            var setRefreshTimerPathName = string.Format("Quests/Set Timer 1m");
            PushEntry(TargetSet, setRefreshTimerPathName, setRefreshTimerEntry);

            var enableRefreshTimerEntry = new NotifierDebugEntryNode();
            enableRefreshTimerEntry.Clicked.AddListener(() => QuestProvider.DebugCheatEnableRefresh());
            var enableRefreshTimerPathName = string.Format("Quests/Enable Refresh");
            PushEntry(TargetSet, enableRefreshTimerPathName, enableRefreshTimerEntry);

            var fileToLoad = FilePaths.GetDataAssetManifestPath();
			// Both listeners are attached before LoadFile so that a load completing during the
			// call is still handled.
			TextFileLoader.GetSuccessSignal().AddListener(HandleListLoaded);
			TextFileLoader.GetFailureSignal().AddListener(HandleListFailed);
			ChannelLogger.LogVerbose("QUESTS", "Attempting to load file " + fileToLoad);
			TextFileLoader.LoadFile(fileToLoad);
        }

	    private void UnsafeSetTagValue(UserTag userTag, int value)
	    {
	        // Tag takes a change rather than a value, so the difference from the current value is
	        // passed; current 5 and target 8 gives Tag(+3). The result is then saved.
	        int currentValue = UserService.GetTagValue(userTag);
	        int updateAmount = value - currentValue;
	        UserService.Tag(userTag, updateAmount);
	        UserService.Save();
        }

		private void HandleListLoaded()
		{
			var text = TextFileLoader.GetText();
			// The manifest is read as a JSON list of strings; anything else becomes null through
			// "as", and no entries are added, though the signal below still fires.
			var dataTypeList = JsonSerializer.Deserialize(typeof(List<string>), text) as List<string>;

			if (dataTypeList != null)
			{
				// Only names starting with "R_" are offered; "R_Win.json" is listed and assigned
				// as "R_Win".
				var relevantList = from str in dataTypeList
								   where str.StartsWith("R_")
								   select str;

				foreach (var questName in relevantList)
				{
					var entry = new NotifierDebugEntryNode();
					var titleName = Path.GetFileNameWithoutExtension(questName);
					entry.Clicked.AddListener(() => QuestProvider.DebugCheatAssignQuest(titleName));
					var pathName = string.Format("Quests/Assign Random/{0}", titleName);
					PushEntry(this.TargetSet, pathName, entry);
				}
			}

			// Fires only after all entries are appended, so listeners see the finished list.
			this.QuestFileLoadedSignal.Dispatch();

			this.RemoveListeners();
		}

		private void HandleListFailed(string message)
		{
			ChannelLogger.LogVerbose("QUESTS", "Could not load DataAssetManifest: " + message);

			// A no-op "Error" entry is added so the menu shows that the manifest failed to load.
			var entry = new NotifierDebugEntryNode();
			entry.Clicked.AddListener(() =>{});
			var pathName = string.Format("Quests/Assign Random/Error");
			PushEntry(this.TargetSet, pathName, entry);

			ChannelLogger.LogError("RESOURCE_LOADING", "Could not load DataAssetManifest: " + message);
			// The signal still fires on failure, so a caller waiting for it still finishes.
			this.QuestFileLoadedSignal.Dispatch();

			this.RemoveListeners();
		}

		private void RemoveListeners()
		{
			// Both handlers are removed after either outcome, so later loads on the same
			// TextFileLoader do not reach this builder.
			TextFileLoader.GetSuccessSignal().RemoveListener(HandleListLoaded);
			TextFileLoader.GetFailureSignal().RemoveListener(HandleListFailed);
		}

		private void CompleteAllFuq()
	    {
	        // Each quest is queued before it is completed, and the popups are shown once after the
	        // whole loop.
	        var featureUnlockQuestIds = FeatureUnlockUtils.GetAllNotUnlockedFeatureUnlockQuests();
	        foreach (var quest in featureUnlockQuestIds)
	        {
	            QuestProvider.DebugCheatQueueFeatureUnlockQuest(quest);
	            CheatCompleteQuestSignal.Dispatch(quest);
	        }

	        ShowQuestPopupsFromQueueSignal.Dispatch(() => { });
        }

        private static void PushEntry(ICollection<KeyValuePair<string, DebugEntryNode>> targetSet, string path, DebugEntryNode newNode)
        {
            // Appends without checking for an existing path, so repeated paths produce repeated
            // entries.
            targetSet.Add(new KeyValuePair<string, DebugEntryNode>(path, newNode));
        }
	}
}
