// Stand-in for UnityEngine.AndroidJavaObject: there is no Java VM here, so calls do nothing and return defaults.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) => default;

        public FieldType GetStatic<FieldType>(string fieldName) => default;

        public void Dispose()
        {
        }
    }
}
