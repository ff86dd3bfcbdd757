/*
 * Builds a small context whose command binder accepts signals and loads a two-entry toggle list
 * into FeatureToggles. It then stores a local override and dispatches a signal bound to
 * LoadLocalFeatureToggleOverridesCommand. The test checks that the override turns the toggle on
 * and shows the object a ToggleEnabled component guards, while the other toggle keeps its value
 * and an unknown key reads as off.
 */
using System.Collections.Generic;
using System.Reflection;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Utilities;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Utilities
{
    [Collection("Engine")]
    public class FeatureToggleTests
    {
        private class ApplyOverridesSignal : Signal { }

        private class TogglesContext : MVCSContext
        {
            public TogglesContext(MonoBehaviour view) : base(view) { }

            protected override void addCoreComponents()
            {
                base.addCoreComponents();
                // The default command binder is swapped for SignalCommandBinder so that
                // dispatching the signal bound below runs the command.
                injectionBinder.Unbind<ICommandBinder>();
                injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
            }

            protected override void mapBindings()
            {
                injectionBinder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
                injectionBinder.Bind<FeatureTogglesLoadedSignal>().ToSingleton();
                injectionBinder.Bind<FeatureTogglesInterface>().To<FeatureToggles>().ToSingleton();
                commandBinder.Bind<ApplyOverridesSignal>().To<LoadLocalFeatureToggleOverridesCommand>();
            }
        }

        [Fact]
        public void ALocalOverrideTurnsTheToggleAndItsObjectOnWhileOthersKeepTheirValue()
        {
            var list = ScriptableObject.CreateInstance<FeatureToggleList>();
            list.Toggles = new List<FeatureToggle>
            {
                new FeatureToggle { Key = "HeroQuests", Enabled = false },
                new FeatureToggle { Key = "EnableCrafting", Enabled = true }
            };
            var root = new GameObject("Root");
            var contextView = root.AddComponent<ContextView>();
            var context = new TogglesContext(contextView);
            contextView.context = context;
            try
            {
                var toggles = context.injectionBinder.GetInstance<FeatureTogglesInterface>();
                toggles.Initialize(list);
                var questsButton = new GameObject("QuestsButton");
                questsButton.transform.SetParent(root.transform);
                var toggleEnabled = questsButton.AddComponent<ToggleEnabled>();
                // Key is a non-public instance field, so it is set by reflection.
                typeof(ToggleEnabled).GetField("Key", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(toggleEnabled, "HeroQuests");
                // One frame lets ToggleEnabled read its toggle; HeroQuests starts off, so the
                // button is hidden.
                EngineLoop.RunFrame();
                Assert.False(questsButton.activeSelf);

                // Storing the override changes nothing until the command applies it.
                LocalFeatureToggleOverrideUtilities.SetOverrideValue("HeroQuests", true);
                context.injectionBinder.GetInstance<ApplyOverridesSignal>().Dispatch();

                Assert.True(toggles.IsEnabled("HeroQuests"));
                Assert.True(questsButton.activeSelf);
                Assert.True(toggles.IsEnabled("EnableCrafting"));
                Assert.False(toggles.IsEnabled("Achievements"));
                // A key missing from the list reads as off, and Get returns null for it.
                Assert.Null(toggles.Get("Achievements"));
            }
            finally
            {
                // Cleared in finally because the override is stored beyond this test and would
                // change the others that read the same store.
                LocalFeatureToggleOverrideUtilities.ClearOverrideValue("HeroQuests");
                Object.DestroyImmediate(root);
            }
        }
    }
}
