using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Game;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Initializes the feature toggles from the shipped toggle list; the local overrides are
    /// applied after this by LoadLocalFeatureToggleOverridesCommand.
    /// </summary>
    public class InitializeFeatureTogglesCommand : TimedCommand
    {
        private const string FEATURE_TOGGLE_LIST_ASSET = "FeatureToggleList";

        [Inject]
        public FeatureTogglesInterface Toggles { private get; set; }

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        protected override void OnExecute()
        {
            Toggles.Initialize(ResourceLoader.LoadResource<FeatureToggleList>(FEATURE_TOGGLE_LIST_ASSET));
        }
    }
}
