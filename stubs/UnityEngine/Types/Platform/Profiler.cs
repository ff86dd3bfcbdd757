// Stand-in for UnityEngine.Profiler: memory figures from the .NET runtime's garbage collector.
using System;

namespace UnityEngine
{
    public static class Profiler
    {
        public static uint GetTotalAllocatedMemory()
        {
            return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false));
        }

        public static uint GetMonoHeapSize()
        {
            return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false));
        }

        public static uint GetMonoUsedSize()
        {
            return GetTotalAllocatedMemory();
        }
    }
}
