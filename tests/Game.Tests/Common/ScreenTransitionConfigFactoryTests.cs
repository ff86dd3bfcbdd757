/*
 * Checks the screen transition table: no current/next pair repeats, every screen is a ScreenName
 * constant, and every view type is one of three.
 */
using System.Linq;
using System.Reflection;
using BravoNor.Common;
using Xunit;

namespace Game.Tests.Common
{
    public class ScreenTransitionConfigFactoryTests
    {
        [Fact]
        public void EachScreenPairIsMappedOnceBetweenKnownScreensToAKnownView()
        {
            var transitions = ScreenTransitionConfigFactory.MapTransitions();
            // Known names are read by reflection from ScreenName's public static fields;
            // GetRawConstantValue needs each of them to be a constant.
            var screens = typeof(ScreenName).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (string)f.GetRawConstantValue());
            var views = new[] { ScreenTransitionType.FADE_TO_BLACK, ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER, ScreenTransitionType.VERSUS_SCREEN };

            // The lookup takes the first match, so a repeated pair would never apply.
            Assert.Equal(transitions.Count, transitions.Select(t => (t.CurrentScreen, t.NextScreen)).Distinct().Count());
            Assert.All(transitions, t => Assert.Subset(screens.ToHashSet(), new[] { t.CurrentScreen, t.NextScreen }.ToHashSet()));
            Assert.All(transitions, t => Assert.Contains(t.ViewType, views));
        }
    }
}
