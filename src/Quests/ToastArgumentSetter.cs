namespace BravoNor.Quests
{
    public interface ToastArgumentSetter 
    {
        void Set(ToastArguments args);
    }
}
