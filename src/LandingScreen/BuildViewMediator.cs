/*
 * On registration, writes the bundle version and the build environment's enum name into the build
 * view, e.g. "1.2.3 (InternalDev)".
 */
using BravoNor.Multiplayer.Config;
using strange.extensions.mediation.impl;

namespace BravoNor.LandingScreen
{
    public class BuildViewMediator : Mediator
    {
        [Inject]
        public BuildView View { private get; set; }

        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }

        public override void OnRegister()
        {
            View.SetBuildText(string.Format("{0} ({1})", CurrentBundleVersion.Version, BuildInfoProvider.GetBuildEnvironment()));
        }
    }
}
