/*
 * Fills a toast's message and image name from the feature unlock utilities, keyed by the toast's
 * Id, writing straight into the argument fields.
 */
using BravoNor.Progression;

namespace BravoNor.Quests
{
    public class FeatureUnlockToastArgumentSetter : ToastArgumentSetter
    {
        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        public void Set(ToastArguments args)
        {
            this.FeatureUnlockUtils.GetToastMessageAndImage(args.Id, out args.Message, out args.ImageName);
        }
    }
}
