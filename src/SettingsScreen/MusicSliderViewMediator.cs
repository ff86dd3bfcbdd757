/*
 * Keeps the music volume slider, the audio mixer and saved local data in step. On register the
 * slider shows the saved volume. Each change is applied and saved.
 */
using BravoNor.LocalDataStore;
using strange.extensions.mediation.impl;

namespace BravoNor.SettingsScreen
{
    public class MusicSliderViewMediator : Mediator
    {
        [Inject]
        public MusicSliderView View { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public override void OnRegister()
        {
            View.SliderChangedSignal.AddListener(ChangeMusicVolume);
            View.SetSliderValue(LocalDataProvider.GetLocalData().MusicVolume);
        }

        public override void OnRemove()
        {
            View.SliderChangedSignal.RemoveListener(ChangeMusicVolume);
        }

        private void ChangeMusicVolume(float value)
        {
            // Every slider change sets the mixer volume immediately and persists local data, so
            // each step of a drag causes its own write.
            MixManager.GetInstance().SetMusicVolume(value);
            LocalDataProvider.GetLocalData().MusicVolume = value;
            LocalDataProvider.PersistLocalData();
        }
    }
}
