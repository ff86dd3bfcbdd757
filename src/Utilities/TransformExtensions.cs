/*
 * Midpoint computes p - (p - t)/2, which equals (p + t)/2; for example, (0,0,0) and (4,2,0) give
 * (2,1,0).
 */
using UnityEngine;

namespace BravoNor.Utilities
{
    public static class TransformExtensions
    {
        public static Vector3 Midpoint(this Transform transform, Transform target)
        {
            return transform.position - (transform.position - target.position) * 0.5f;
        }
    }
}
