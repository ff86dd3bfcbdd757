using BravoNor.Game;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Common
{
    /// <summary>
    /// Plays the sound event ButtonClickEvent each time the button on this object is clicked; an
    /// empty name plays nothing.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class AudioEventOnButtonClick : View
    {
        public string ButtonClickEvent;

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        protected override void Awake()
        {
            base.Awake();
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            if (!string.IsNullOrEmpty(ButtonClickEvent))
            {
                GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(ButtonClickEvent));
            }
        }
    }
}
