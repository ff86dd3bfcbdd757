// Stand-in for UnityEngine.UI.Mask: marks its children as clipped to its graphic; clips nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
    }
}
