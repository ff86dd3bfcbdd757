using BravoNor.AgeGate;
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.LocalDataStore;
using BravoNor.Progression;
using BravoNor.SettingsScreen;
using BravoNor.Utilities;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.SettingsScreen
{
    [Collection("Engine")]
    public class SettingsScreenTests
    {
        private class FtueOnly : TestProgressionUtility, ProgressionUtility
        {
            public bool InFtue;
            public new bool InFtueProgression() { return InFtue; }
        }

        // The settings screen's services and mediators as the app context binds them.
        private class SettingsContext : MVCSContext
        {
            public SettingsContext(MonoBehaviour view) : base(view) { }

            protected override void mapBindings()
            {
                injectionBinder.Bind<FilePaths>().ToSingleton();
                injectionBinder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
                injectionBinder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
                injectionBinder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton();
                injectionBinder.Bind<GameConfig>().ToSingleton();
                injectionBinder.Bind<ProgressionUtility>().ToValue(new FtueOnly()).ToInject(false);
                injectionBinder.Bind<GameConfigUtils>().ToSingleton();
                injectionBinder.Bind<AgeValidationService>().ToSingleton();
                injectionBinder.Bind<SettingsScreenModel>().ToSingleton();
                mediationBinder.Bind<MusicSliderView>().To<MusicSliderViewMediator>();
                mediationBinder.Bind<SettingsTabView>().To<SettingsTabViewMediator>();
            }
        }

        private static void WithContext(System.Action<SettingsContext, GameObject> test)
        {
            var root = new GameObject("ApplicationRoot");
            var contextView = root.AddComponent<ContextView>();
            var context = new SettingsContext(contextView);
            contextView.context = context;
            try
            {
                test(context, root);
            }
            finally
            {
                Object.DestroyImmediate(root);
                EngineLoop.RunFrame();
            }
        }

        private static LocalData NextRunLocalData()
        {
            var binder = new InjectionBinder();
            binder.Bind<FilePaths>().ToSingleton();
            binder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
            binder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
            binder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton();
            return binder.GetInstance<LocalDataProvider>().GetLocalData();
        }

        [Fact]
        public void MovingTheMusicSliderSetsTheMixerAndKeepsTheVolumeForTheNextRun()
        {
            WithContext((context, root) =>
            {
                context.injectionBinder.GetInstance<LocalDataProvider>().ResetAndPersistLocalData();
                var sliderObject = new GameObject("MusicSlider");
                sliderObject.SetActive(false);
                sliderObject.transform.SetParent(root.transform);
                var slider = sliderObject.AddComponent<Slider>();
                var view = sliderObject.AddComponent<MusicSliderView>();
                slider.onValueChanged.AddListener(view.HandleSliderChanged);
                sliderObject.SetActive(true);
                EngineLoop.RunFrame();
                Assert.Equal(1f, slider.value);

                slider.value = 0.25f;

                Assert.Equal(0.25f, MixManager.GetInstance().MusicVolume);
                Assert.Equal(0.25f, NextRunLocalData().MusicVolume);
            });
        }

        [Fact]
        public void ConcedeShowsOnlyInAMatchOutsideTheTutorialAndAccountInfoOnlyFromTheLandingScreenWhenAgeCompliant()
        {
            WithContext((context, root) =>
            {
                var binder = context.injectionBinder;
                binder.GetInstance<LocalDataProvider>().GetLocalData().IsAgeCompliant = true;
                binder.GetInstance<GameConfig>().IsGameInProgress = true;
                binder.GetInstance<SettingsScreenModel>().ShowIdentitySettingsButton = true;

                SettingsTabView inMatch = AddTab(root);
                Assert.True(inMatch.InGameOptions.activeSelf);
                Assert.False(inMatch.OutOfGameOptions.activeSelf);
                Assert.True(inMatch.AccountsInfoButton.gameObject.activeSelf);

                ((FtueOnly)binder.GetInstance<ProgressionUtility>()).InFtue = true;
                binder.GetInstance<SettingsScreenModel>().ShowIdentitySettingsButton = false;
                SettingsTabView inTutorial = AddTab(root);
                Assert.False(inTutorial.InGameOptions.activeSelf);
                Assert.False(inTutorial.AccountsInfoButton.gameObject.activeSelf);

                binder.GetInstance<GameConfig>().IsGameInProgress = false;
                binder.GetInstance<SettingsScreenModel>().ShowIdentitySettingsButton = true;
                binder.GetInstance<LocalDataProvider>().GetLocalData().IsAgeCompliant = false;
                SettingsTabView outOfMatch = AddTab(root);
                Assert.True(outOfMatch.OutOfGameOptions.activeSelf);
                Assert.False(outOfMatch.InGameOptions.activeSelf);
                Assert.False(outOfMatch.AccountsInfoButton.gameObject.activeSelf);
            });
        }

        private static SettingsTabView AddTab(GameObject root)
        {
            var tabObject = new GameObject("SettingsTab");
            tabObject.SetActive(false);
            tabObject.transform.SetParent(root.transform);
            var tab = tabObject.AddComponent<SettingsTabView>();
            tab.InGameOptions = Child(tabObject, "InGameOptions");
            tab.OutOfGameOptions = Child(tabObject, "OutOfGameOptions");
            tab.AccountsInfoButton = Child(tabObject, "AccountsInfo").AddComponent<AccountInfoButtonView>();
            tabObject.SetActive(true);
            EngineLoop.RunFrame();
            return tab;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }
    }
}
