// Stand-in for UnityEngine.Resources: loads the project's asset files under Application.dataPath/Resources.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return AssetFiles.Load(System.IO.Path.Combine(Application.dataPath, "Resources"), path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// Unloads nothing here and returns an operation that is already finished, unlike Unity,
        /// which frees unreferenced assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation operation = new AsyncOperation();
            operation.Finish();
            return operation;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return AssetFiles.Load(System.IO.Path.Combine(Application.dataPath, "Resources"), path, systemTypeInstance);
        }
    }
}
