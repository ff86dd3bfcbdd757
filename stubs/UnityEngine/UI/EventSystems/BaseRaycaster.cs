// Stand-in for UnityEngine.EventSystems.BaseRaycaster: a component that lets its canvas or scene receive pointer input.
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }
    }
}
