/*
 * Forwards slider changes as a float signal and lets a mediator set the value the slider shows.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.SettingsScreen
{
    public class MusicSliderView : View
    {
        public Signal<float> SliderChangedSignal = new Signal<float>();

        public void HandleSliderChanged(float value)
        {
            SliderChangedSignal.Dispatch(value);
        }

        public void SetSliderValue(float newValue)
        {
            // Requires a Slider component on the same GameObject.
            GetComponent<Slider>().value = newValue;
        }
    }
}
