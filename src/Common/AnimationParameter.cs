using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// An animator parameter or state name together with its hash, which the Animator calls take.
    /// </summary>
    public class AnimationParameter
    {
        private string ParameterName;

        public string Name
        {
            get { return ParameterName; }
            set
            {
                ParameterName = value;
                Id = Animator.StringToHash(value);
            }
        }

        public int Id { get; private set; }

        public static implicit operator AnimationParameter(string name)
        {
            return new AnimationParameter { Name = name };
        }
    }
}
