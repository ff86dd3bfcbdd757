/*
 * Adds debug-menu entries that deliberately raise failures: thrown exceptions, a logged error, a
 * download read before it finishes, and a context reload. The scope command delegates entry
 * building to the injected builder. The two download entries run the same steps, one during the
 * click and one inside a coroutine given to AsyncScheduler, and both record the request URL in the
 * tracker first.
 */
using System;
using BravoNor.Identity;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class CheatExceptionThrowerDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public CheatExceptionThrowerDebugEntrySetBuilder CheatExceptionThrowerDebugEntrySetBuilder { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            CheatExceptionThrowerDebugEntrySetBuilder.AddEntries(entrySet);
        }
    }

    public class CheatExceptionThrowerDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public AsyncScheduler AsyncScheduler { private get; set; }
        [Inject]
        public ILastWwwRequestTracker LastWwwRequestTracker { private get; set; }
        [Inject]
        public IdentityChangedSignal IdentityChangedSignal { private get; set; }
        
        public void AddEntries(DebugMenuEntrySet entrySet) 
        {
            entrySet.AddActionEntry("Cheats/Throw NullReferenceException", () => { throw new NullReferenceException(); });
            // The timestamp makes each logged message distinct from earlier ones.
            entrySet.AddActionEntry("Cheats/Log Error", () => { ChannelLogger.LogError("GAME","This is a debug cheat error message: " + DateTime.Now); });
            entrySet.AddActionEntry("Cheats/Throw Custom Exception", () => { throw new DebugCheatFakeException("This is a fake exception for debugging."); });
            entrySet.AddActionEntry("Cheats/Trigger WWW Stream Error Synchronous", CauseAssetBundleWwwStreamError);
            entrySet.AddActionEntry("Cheats/Trigger WWW Stream Error with Coroutine", CauseAssetBundleWwwStreamErrorAsync);
            entrySet.AddActionEntry("Cheats/Trigger reload of context", () => { IdentityChangedSignal.Dispatch(); });
        }

        void CauseAssetBundleWwwStreamError()
        {
            using (var www = new WWW("http://download.thinkbroadband.com/512MB.zip"))
            {
                ChannelLogger.LogDebug("COMMANDS","Setting WwwTracker.LastWwwRequestUrl to http://download.thinkbroadband.com/512MB.zip");
                // The tracker is updated before the read, so it already holds this URL when the
                // read fails.
                LastWwwRequestTracker.LastWwwRequestUrl = "http://download.thinkbroadband.com/512MB.zip";
                var bundleAccessedTooSoon = www.bytes; //Should throw HTTP exception due to WWW.bytes not being done.
            }            
        }

        public void CauseAssetBundleWwwStreamErrorAsync()
        {
            // Only schedules the coroutine; the read and its failure happen when the scheduler
            // first advances it, not during this click.
            AsyncScheduler.ScheduleCoroutine(DownloadCoroutine());
        }

        System.Collections.IEnumerator DownloadCoroutine()
        {
            using (var www = new WWW("http://download.thinkbroadband.com/512MB.zip"))
            {
                ChannelLogger.LogDebug("COMMANDS","Setting WwwTracker.LastWwwRequestUrl to http://download.thinkbroadband.com/512MB.zip");
                LastWwwRequestTracker.LastWwwRequestUrl = "http://download.thinkbroadband.com/512MB.zip";
                var bundleAccessedTooSoon = www.bytes; //Should throw HTTP exception due to WWW.bytes not being done.
            }
            // yield break makes the method an iterator, so none of its body runs until the
            // enumerator is first advanced.
            yield break;
        }
    }  

    /// <summary>
    /// A distinct type, so this debug exception can be told apart from real failures by its type.
    /// </summary>
    public class DebugCheatFakeException : Exception
    {
        public DebugCheatFakeException(string message)
            : base(message)
        {
        }
    }    
}
