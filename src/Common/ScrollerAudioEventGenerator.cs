/*
 * Adds drag-start and drag-end sound events on top of the inherited touch sounds, and every frame
 * reports the scroller's horizontal velocity and its absolute value as RTPCs on this GameObject.
 * AddHandlersForScrollers assigns its ScrollRect, SoundManager and signal.
 */
using BravoNor.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.Common
{
    public class ScrollerAudioEventGenerator : TouchableAudioEventGenerator, IBeginDragHandler, IEndDragHandler
    {
        public string BeginDragEvent;
        public string EndDragEvent;

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        private ScrollRect ScrollRect;

        public void SetScroller(ScrollRect scroller)
        {
            ScrollRect = scroller;
        }

        /// <summary>
        /// Drag sounds go straight to SoundManager, while the inherited touch sounds go through
        /// GenericSoundSignal.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            SoundManager.GenericSoundEvent(BeginDragEvent, gameObject);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            SoundManager.GenericSoundEvent(EndDragEvent, gameObject);
        }

        /// <summary>
        /// Update dereferences ScrollRect and SoundManager on every frame, so both must be set
        /// before the component's first Update runs.
        /// </summary>
        public void Update()
        {
            Vector2 velocity = ScrollRect.velocity;
            // Only the x axis is sent: the signed value keeps the direction, and the absolute
            // value is the speed.
            SoundManager.GameObjectStatUpdate(AudioRTPCList.OBJECTVELOCITYRTPC, velocity.x, gameObject);
            SoundManager.GameObjectStatUpdate(AudioRTPCList.OBJECTSPEEDRTPC, Mathf.Abs(velocity.x), gameObject);
        }
    }
}
