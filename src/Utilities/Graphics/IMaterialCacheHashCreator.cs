using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities.Graphics
{
    /// <summary>
    /// This class is responsible for generating a unique hash that represents the combination of source material
    /// and unique modification that is needed for a graphic whose metadata is stored at the property block only.
    /// For example, for an Image type, the instance-specific metadata is stored at its property block only instead
    /// of creating a custom material.  However, in these scenarios, we still want to separate and split those
    /// instances out into a different batch whose actual material instance uniquely represents the combination via its hash.
    /// </summary>
    /// <typeparam name="T">The graphic type that contains the relevant instance information.</typeparam>
    public interface IMaterialCacheHashCreator<in T> where T : Graphic
    {
        /// <summary>
        /// Generate the hash for a graphic whose materials are already specific.  For example, the Source Generated
        /// Image, which sets its material at initialization time, and is thereby unique at the material level.
        /// </summary>
        /// <param name="obj">The graphic object that has already set its material.</param>
        /// <param name="sourceMaterial">The material that the graphic object uses as a base.</param>
        int Generate([CanBeNull] T obj, [CanBeNull] Material sourceMaterial);

        /// <summary>
        /// Generate the hash for an object whose material has never had anything set/modified.  This is desirable
        /// in cases where the instance-specific data is stored at the property block, and thereby the instance
        /// itself is the uniqueness.
        /// </summary>
        int Generate([CanBeNull] T obj);
    }
}
