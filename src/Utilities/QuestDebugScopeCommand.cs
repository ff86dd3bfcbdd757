/*
 * A command that collects the quest debug entries and passes them to AddDebugEntriesSignal. It
 * stays retained across the builder's asynchronous manifest load, and FireAddSignal dispatches the
 * list and releases the command when QuestFileLoadedSignal arrives.
 */
using BravoNor.Application;
using BravoNor.Engine;
using strange.extensions.command.impl;
using System;
using System.Collections.Generic;

namespace BravoNor.Utilities
{
	public class QuestDebugScopeCommand : HeroesCommand
	{
	    protected List<KeyValuePair<String, DebugEntryNode>> Entries;

        [Inject]
	    public AddDebugEntriesSignal AddSignal { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
	    public QuestDebugEntrySetBuilder RelevantSetBuilder { private get; set; }

	    public override void Execute()
	    {
	        // Retain keeps the command alive after Execute returns, until FireAddSignal calls
	        // Release.
	        Retain();

	        Entries = new List<KeyValuePair<String, DebugEntryNode>>();
	        // The listener is attached before BuildSet in case the load finishes during that call.
	        RelevantSetBuilder.QuestFileLoadedSignal.AddListener(FireAddSignal);

	        try
	        {
				RelevantSetBuilder.BuildSet(Entries);
            }
	        catch (Exception e)
	        {
	            // A failure while building is logged and not rethrown.
	            ChannelLogger.LogWarning("COMMANDS", string.Format("Exception while building quest debug menu entries: {0}", e));
	        }
	    }

	    private void FireAddSignal()
	    {
	        // Unhooks itself first, so a later load by the shared builder does not dispatch this
	        // list again.
	        RelevantSetBuilder.QuestFileLoadedSignal.RemoveListener(FireAddSignal);

            AddSignal.Dispatch(Entries);

	        Release();
	    }
	}
}
