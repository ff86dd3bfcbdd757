using UnityEngine;

namespace BravoNor.Cheats
{
    public class CheatPerformanceMemeoryFactory
    {
        public CheatPerformanceMemory GetCheatPerformanceMemory()
        {
#if UNITY_ANDROID
            return new CheatPerformanceMemoryAndroid();
#else
            return new CheatPerformanceMemoryZero();
#endif
        }
    }

    public class CheatPerformanceMemoryAndroid : CheatPerformanceMemory
    {
        private AndroidJavaObject javaPerformanceMemeoryObject;
        
        public CheatPerformanceMemoryAndroid()
        {
            javaPerformanceMemeoryObject =
                new AndroidJavaObject("com.lanronix.performancememory.PerformanceMemory");
        }
        public long GetResidentMemoryUsage()
        {
            var javaCall = javaPerformanceMemeoryObject.Call<long>("getUsedMemorySize");
            return javaCall;
        }     
    }

    public class CheatPerformanceMemoryZero : CheatPerformanceMemory
    {
        public long GetResidentMemoryUsage()
        {
            return 0;
        } 
    }
}
