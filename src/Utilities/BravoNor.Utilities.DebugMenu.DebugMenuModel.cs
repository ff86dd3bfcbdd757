using BravoNor.Application;
using BravoNor.Engine;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class DebugMenuModel
    {
        /// <summary>
        /// Shared flag for whether the debug menu is open, read and written by the mediator.
        /// </summary>
        public bool DebugMenuOpen;
    }
}
