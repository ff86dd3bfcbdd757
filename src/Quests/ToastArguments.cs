/*
 * Toast data carried by signal; the chosen setter overwrites Message and ImageName based on Id.
 */
namespace BravoNor.Quests
{
    public class ToastArguments
    {
        public string Id;
        public string Message;
        public string ImageName;
        public string PrefabName;
        public bool PushScreenInsteadOfReplace;
        public ToastIdSource Source;
    }
}
