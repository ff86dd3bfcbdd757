/*
 * View that wraps a Unity Slider. HandleSliderChanged forwards the slider value through
 * SliderChangedSignal, and SetSliderValue writes a value back to the Slider on the same object.
 */
namespace BravoNor.SettingsScreen
{
    using strange.extensions.mediation.impl;
    using strange.extensions.signal.impl;
    using UnityEngine.UI;
    using UI;

    public class SfxSliderView : View
    {
        public Signal<float> SliderChangedSignal = new Signal<float>();

        public void HandleSliderChanged(float value)
        {
            this.SliderChangedSignal.Dispatch(value);
        }

        public void SetSliderValue(float newValue)
        {
            this.GetComponent<Slider>().value = newValue;
        }
    }
}
