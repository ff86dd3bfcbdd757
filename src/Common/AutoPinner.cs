using System;
using System.Runtime.InteropServices;

namespace BravoNor.Common
{

    /// <summary>
    /// Class that creates a fixed reference to managed content in memory, so that it may be accessed from unmanaged memory.
    /// </summary>
    public class AutoPinner : IDisposable
    {
        private GCHandle PinnedArray;

        /// <summary>
        /// Throws for objects that cannot be pinned, such as types that are not blittable. The
        /// handle must be freed through Dispose or the object stays pinned.
        /// </summary>
        public AutoPinner(Object managedObject)
        {
            PinnedArray = GCHandle.Alloc(managedObject, GCHandleType.Pinned);
        }

        public void Dispose()
        {
            PinnedArray.Free();
        }

        /// <summary>
        /// The pointer is valid only until Dispose is called.
        /// </summary>
        public static implicit operator IntPtr(AutoPinner autoPinner)
        {
            return autoPinner.PinnedArray.AddrOfPinnedObject();
        }
    }
}
