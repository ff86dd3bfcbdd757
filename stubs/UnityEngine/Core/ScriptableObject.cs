// Stand-in for UnityEngine.ScriptableObject: a data asset, created by type or read from a .asset file.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = "";
            Lifecycle.Call(instance, "Awake");
            Lifecycle.Call(instance, "OnEnable");
            return instance;
        }
    }
}
