/*
 * Sets an Animator flag telling whether a PvP mode has been picked. SetMode must not run before
 * Awake, since Awake caches the Animator it uses.
 */
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.PVP {
    public class ChooseModeHint : MonoBehaviour {

        private Animator Animator;

        public void Awake() {
            Animator = GetComponent<Animator>();
        }

        public void SetMode(PvpMode mode) {
            bool isModeChosen = !(PvpMode.None == mode);
            Animator.SetBool(PvpModeSelectAnimatorProperty.IsModeChosen.Id, isModeChosen);
        }
    }
}
