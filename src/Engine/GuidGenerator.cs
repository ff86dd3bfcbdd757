using System;

namespace BravoNor.Engine
{
    public class GuidGenerator
    {
        /// <summary>
        /// Returns a new random GUID as text.
        /// </summary>
        public virtual string GenerateGuid()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
