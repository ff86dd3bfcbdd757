/*
 * Mediator that links the SFX slider to stored settings. On registration the slider shows the
 * saved SFX volume. Each slider change sets the mixer volume, stores the value in local data and
 * saves it at once.
 */
namespace BravoNor.SettingsScreen
{
    using LocalDataStore;
    using strange.extensions.mediation.impl;

    public class SfxSliderViewMediator : Mediator
    {
        [Inject]
        public SfxSliderView View { get; set; }
        
        [Inject]
        public LocalDataProvider LocalDataProvider { get; set; }

        public override void OnRegister()
        {
            this.View.SliderChangedSignal.AddListener(this.ChangeSfxVolume);
            this.View.SetSliderValue(this.LocalDataProvider.GetLocalData().SfxVolume);
        }

        public override void OnRemove()
        {
            this.View.SliderChangedSignal.RemoveListener(this.ChangeSfxVolume);
        }

        private void ChangeSfxVolume(float value)
        {
            MixManager.GetInstance().SetSFXVolume(value);
            this.LocalDataProvider.GetLocalData().SfxVolume = value;
            // This runs on every change event, so dragging the slider writes local data once per
            // value reported.
            this.LocalDataProvider.PersistLocalData();
        }
    }
}
