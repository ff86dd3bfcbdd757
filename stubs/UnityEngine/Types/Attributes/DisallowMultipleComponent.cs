// Stand-in for UnityEngine.DisallowMultipleComponent: editor-only marker.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }
}
