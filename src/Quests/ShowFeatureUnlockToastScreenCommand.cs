/*
 * Shows a toast screen built from toast arguments. The decider picks a setter that fills the
 * arguments' message and image name from their Id. The message is then translated and copied to
 * the screen along with the image name, and the prefab name sets both the screen name and the
 * prefab path. PushScreenInsteadOfReplace chooses between overlaying the toast and replacing the
 * current screen.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.Quests
{
    public class ShowFeatureUnlockToastScreenCommand : HeroesCommand
    {
        [Inject]
        public ToastArguments ToastArgs { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public FeatureUnlockToastLoadableScreen Screen { private get; set; }

        [Inject]
        public ToastMessageAndImageNameDecider MessageSourceDecider { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        public override void Execute()
        {
            // This must run first, because it writes the Message and ImageName read on the next
            // two lines.
            SetMessageAndImageNameById(ToastArgs);
            this.Screen.ToastMessage = LocalizationMapper.TranslateString(ToastArgs.Message);
            this.Screen.ToastImageName = ToastArgs.ImageName;
            SetPrefabArguments(ToastArgs.PrefabName);
            this.Screen.ScreenConfig = new ScreenConfig
            {
                UseFade = true
            };

            if (ToastArgs.PushScreenInsteadOfReplace)
            {
                this.ScreenLoader.OverlayScreenAsync(this.Screen);
            }
            else
            {
                this.ScreenLoader.ReplaceScreenAsync(this.Screen);
            }
        }

        /// <summary>
        /// Example: screen "Toast" gives the screen name "Toast" and adds the prefab path
        /// "Prefabs/UI/Toast".
        /// </summary>
        private void SetPrefabArguments(string screen)
        {
            this.Screen.Name = screen;
            this.Screen.PrefabPaths.Add(string.Format("Prefabs/UI/{0}", screen));
        }

        private void SetMessageAndImageNameById(ToastArguments args)
        {
            var setter = MessageSourceDecider.Decide(args);
            setter.Set(args);
        }
    }
}
