// Stand-in for UnityEngine.AddComponentMenu: editor-only component menu path.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public string componentMenu { get; }
        public int componentOrder { get; }

        public AddComponentMenu(string menuName, int order = 0)
        {
            componentMenu = menuName;
            componentOrder = order;
        }
    }
}
