using UnityEngine;

namespace BravoNor.Utilities
{
    public class InformationalEntryNode : DebugEntryNode
    {
        /// <summary>
        /// Shows the name as a static legacy-GUI box with no button.
        /// </summary>
        public override bool Draw(bool active)
        {
            GUILayout.Box(Name);
            return false;
        }
    }   
}
