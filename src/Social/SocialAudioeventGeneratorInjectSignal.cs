/*
 * The signal carries a root GameObject and a name. The command takes the same two values by
 * injection and has AutoGUISoundEventGenerator add sound handlers across that object's hierarchy.
 */
namespace BravoNor.Social
{
    using BravoNor.Common;
    using strange.extensions.command.impl;
    using strange.extensions.signal.impl;
    using UnityEngine;

    public class SocialAudioeventGeneratorInjectSignal : Signal<GameObject, string>
    {
    }

    public class SocialAudioEventGeneratorInjectCommand : Command
    {
        [Inject]
        public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { get; set; }
        [Inject]
        public GameObject RootGameObject { get; set; }
        [Inject]
        public string Name { get; set; }

        public override void Execute()
        {
            AutoGUISoundEventGenerator.AddHandlersForGameObjectsInHeirarchy(RootGameObject, Name);
        }
    }
}
