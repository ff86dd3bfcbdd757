/*
 * Holds an AutomationId string set in the inspector on a GameObject; it has no behavior of its
 * own.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class AutomationFindable : MonoBehaviour
    {
        public string AutomationId;
    }
}
