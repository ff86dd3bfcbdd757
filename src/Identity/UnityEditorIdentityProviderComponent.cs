/*
 * Unity component that sets how many editor identity lookups fail before one succeeds.
 */
using UnityEngine;

namespace BravoNor.Identity
{
    public class UnityEditorIdentityProviderComponent : MonoBehaviour
    {
        public int FailuresBeforeSucceeding;
    }
}
