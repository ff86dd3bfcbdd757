/*
 * Wires sound events onto the Buttons and ScrollRects under a screen's root: it gets or adds a
 * generator component on each object, gives it the injected sound signal and sound manager, and
 * fills its event names from the inspector format strings. Each name is a format string applied to
 * the screen name and the object name, with "(Clone)" removed and the result passed through
 * AudioEventNameSanitizer. Scrollers receive touch events as well as drag events, because
 * ScrollerAudioEventGenerator extends TouchableAudioEventGenerator.
 */
using BravoNor.Audio;
using BravoNor.Game;
using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Common
{
    public class AutoGUISoundEventGenerator : MonoBehaviour
    {
        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        [Tooltip("Specifies the format of the event to send to WWise when a touch event begins. {0} will be replaced with the current screen name, and {1} will be replaced with the object name.")]
        public string PointerDownFormatString;

        [Tooltip("Specifies the format of the event to send to WWise when a touch event ends. {0} will be replaced with the current screen name, and {1} will be replaced with the object name.")]
        public string PointerUpFormatString;

        [Tooltip("Specifies the format of the event to send to WWise when a click event occurs. {0} will be replaced with the current screen name, and {1} will be replaced with the object name.")]
        public string PointerClickFormatString;

        [Tooltip("Specifies the format of the event to send to WWise when the user begins to drag a scroller. {0} will be replaced with the current screen name, and {1} will be replaced with the scroller name.")]
        public string ScrollerBeginDragFormatString;

        [Tooltip("Specifies the format of the event to send to WWise when the user stops dragging a scroller. {0} will be replaced with the current screen name, and {1} will be replaced with the scroller name.")]
        public string ScrollerEndDragFormatString;

        public void AddHandlersForScreen(ScreenRequest screen)
        {
            // The screen's name becomes argument {0} of every format string.
            AddHandlersForGameObjectsInHeirarchy(screen.RootGameObject, screen.Name);
        }

        public void AddHandlersForGameObjectsInHeirarchy(GameObject rootGameObject, string namePrefix)
        {
            // Passing true includes inactive buttons, so buttons shown later also get sounds; the
            // ScrollRect search below omits the flag and finds only active scrollers.
            Button[] buttons = rootGameObject.GetComponentsInChildren<Button>(true);
            AddHandlersForButtons(buttons, namePrefix);

            ScrollRect[] scrollers = rootGameObject.GetComponentsInChildren<ScrollRect>();
            AddHandlersForScrollers(scrollers, namePrefix);
        }

        public void AddHandlersForButtons(Button[] buttons, string screenName)
        {
            foreach (Button button in buttons)
            {
                // TouchableAudioEventGenerator has no injection attribute on its signal, so it is
                // handed this component's injected signal here.
                TouchableAudioEventGenerator generator = button.gameObject.GetOrAddComponent<TouchableAudioEventGenerator>();
                generator.GenericSoundSignal = GenericSoundSignal;

                SetTouchableEvents(generator, screenName, button.name);
            }
        }

        public void AddHandlersForScrollers(ScrollRect[] scrollers, string screenName)
        {
            foreach (ScrollRect scroller in scrollers)
            {
                ScrollerAudioEventGenerator generator = scroller.gameObject.GetOrAddComponent<ScrollerAudioEventGenerator>();
                // SetScroller must come before the generator's first Update, which reads the
                // ScrollRect's velocity every frame.
                generator.SetScroller(scroller);
                generator.GenericSoundSignal = GenericSoundSignal;
                // The sound manager is assigned by hand so the generator can post drag events and
                // RTPC updates.
                generator.SoundManager = SoundManager;

                // Touch names are set first through the base type, then the two drag names.
                SetTouchableEvents(generator, screenName, scroller.name);
                SetScrollerEvents(generator, screenName, scroller.name);
            }
        }

        private void SetTouchableEvents(TouchableAudioEventGenerator touchableEventGenerator, string screenName, string objectName)
        {
            touchableEventGenerator.DownEvent = GenerateEventName(PointerDownFormatString, screenName, objectName);
            touchableEventGenerator.UpEvent = GenerateEventName(PointerUpFormatString, screenName, objectName);
            touchableEventGenerator.ClickEvent = GenerateEventName(PointerClickFormatString, screenName, objectName);
        }

        private void SetScrollerEvents(ScrollerAudioEventGenerator scrollerEventGenerator, string screenName, string objectName)
        {
            scrollerEventGenerator.BeginDragEvent = GenerateEventName(ScrollerBeginDragFormatString, screenName, objectName);
            scrollerEventGenerator.EndDragEvent = GenerateEventName(ScrollerEndDragFormatString, screenName, objectName);
        }

        /// <summary>
        /// Example: format "UI_{0}_{1}_Click", screen "Shop", object "Buy(Clone)" gives
        /// "UI_Shop_Buy(Clone)_Click", then "UI_Shop_Buy_Click" before sanitizing. A null or
        /// malformed format string makes string.Format throw, so every format field must be set in
        /// the inspector.
        /// </summary>
        public static string GenerateEventName(string formatString, string screenName, string objectName)
        {
            string eventName = string.Format(formatString, screenName, objectName);
            // "(Clone)" is the suffix Unity puts on instantiated objects; stripping it gives
            // instances the same event names as their prefab.
            eventName = eventName.Replace("(Clone)", string.Empty);
            eventName = AudioEventNameSanitizer.Sanitize(eventName);
            return eventName;
        }
    }
}
