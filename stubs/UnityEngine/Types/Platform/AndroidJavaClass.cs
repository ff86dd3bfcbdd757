// Stand-in for UnityEngine.AndroidJavaClass: a Java class handle that does nothing here (not Android).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
