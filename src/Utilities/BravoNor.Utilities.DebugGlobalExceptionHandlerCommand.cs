/*
 * Starts crash listeners when the command runs. Only in a debug build outside the editor does it
 * create the exception message UI under ApplicationRoot, start that view with build and identity
 * info, and start the Slack poster. The other crash poster starts in every build.
 */
using BravoNor.Application;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Identity;
using BravoNor.Multiplayer.Config;

namespace BravoNor.Utilities
{
    public class DebugGlobalExceptionHandlerCommand : TimedCommand
    {
        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }
        
        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }
        
        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }
        
        [Inject]
        public SlackCrashPoster SlackCrashPoster { private get; set; }
        
        [Inject]
        public CopernicusCrashPoster CopernicusCrashPoster { private get; set; }

        protected override void OnExecute()
        {
            var defines = DefineReader.GetInstance();
            // The editor is excluded even when the debug define is set.
            var isInDebugMode = !defines.IsEditor() && defines.IsDebug();
            if (isInDebugMode)
            {
                var messageGameObject = ResourceInstantiator.InstantiatePrefabWithoutContextAdd("Bootstrap/ExceptionHandlerMessageUI", GameObject.Find("ApplicationRoot"));
                // Passing true includes inactive children, and the first match is used; if the
                // prefab holds no such view, the empty array makes indexing throw.
                var debugGlobalExceptionHandlerView = messageGameObject.GetComponentsInChildren<DebugGlobalExceptionHandlerView>(true)[0];
                debugGlobalExceptionHandlerView.StartListening(BuildInfoProvider, IdentityProvider);
                SlackCrashPoster.StartListening();
            }
            
            CopernicusCrashPoster.StartListening();
        }
    }
}
