/*
 * Chooses the setter that fills a toast's message and image name. Decide does not look at its
 * arguments and always returns the feature unlock setter.
 */
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.UI;

namespace BravoNor.Quests
{
    public interface ToastArgumentSetter
    {
        void Set(ToastArguments args);
    }

    public class ToastMessageAndImageNameDecider
    {
        [Inject]
        public FeatureUnlockToastArgumentSetter FeatureUnlockSetter { private get; set; }

        public ToastArgumentSetter Decide(ToastArguments args)
        {
            return FeatureUnlockSetter;
        }
    }
}
