using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// This class is used to force the rotation of a transform. This forced rotation will be in
    /// local space and bring the GameObject as if its transform.eulerAngles were set to RotationValue
    /// </summary>
    public class ForcedRotationSetter : MonoBehaviour
    {
        //Enter the values you want the transform to have.
        //This class will then force the rotation of the transform to the world distance below
        public Vector3 RotationValue;

        //We use this method to set the angles so any animations that happen in the animator don't break the orientation
        void LateUpdate()
        {
            // Clearing the local angles first stops animator-driven rotation from stacking. The
            // world rotation is then forced every frame, after animation has run.
            transform.localEulerAngles = Vector3.zero;
            transform.eulerAngles = RotationValue;
        }
    }
}
