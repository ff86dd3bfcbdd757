/*
 * Forwards pointer down, up and click on this UI object as GenericSoundData dispatches on
 * GenericSoundSignal, each using its configured event name. The signal has no injection attribute,
 * so it must be assigned before the first pointer event arrives.
 */
using BravoNor.Game;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.Common
{ 
    public class TouchableAudioEventGenerator : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public string UpEvent;
        public string DownEvent;
        public string ClickEvent;

        public GenericSoundSignal GenericSoundSignal { protected get; set; }

        public void OnPointerUp(PointerEventData eventData)
        {
            // A tap raises both up and click, so it dispatches both events.
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(UpEvent));
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(DownEvent));
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(ClickEvent));
        }
    }
}
