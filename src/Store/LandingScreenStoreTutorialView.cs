/*
 * Tutorial view whose required MessageList component holds the messages to show, and which exposes
 * two prefab path constants.
 */
using UnityEngine;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using UnityEngine.Events;
using BravoNor.CopernicusEvents;
using BravoNor.Application;
using BravoNor.Utilities;

namespace BravoNor.Store
{
    [RequireComponent(typeof(MessageList))]
    public class LandingScreenStoreTutorialView : View
    {
        public const string PREFAB_PATH = "Prefabs/FTUE/LandingScreenStoreTutorial";
        public const string CRAZY_DAVE_PREFAB_PATH = "Prefabs/FTUE/CrazyDaveLandingScreenStoreTutorial";

        private MessageList MessageList = null;

        protected override void Awake()
        {
            // The component is cached before base.Awake runs; GetMessageList returns null until
            // Awake has run.
            MessageList = GetComponent<MessageList>();
            base.Awake();
        }

        public MessageList GetMessageList()
        {
            return MessageList;
        }
    }
}
