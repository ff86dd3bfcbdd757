using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Social
{
    /// <summary>
    /// Puts the online-required social prefab over the current screen as a blocking overlay.
    /// </summary>
    public class ShowOnlineRequiredForSocialFeaturesCommand : HeroesCommand
    {
        [Inject] public ScreenLoader ScreenLoader { get; set; }

        [Inject] public PrefabListLoadableScreen Screen { get; set; }

        public override void Execute()
        {
            Screen.Name = "OnlineRequiredForSocialFeatures";
            Screen.PrefabPaths.Add("Social/Prefabs/OnlineRequiredForSocialFeatures");

            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
