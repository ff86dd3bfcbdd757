/*
 * Base helper that sets an animator parameter only when an entity has a given component type. When
 * the component is absent nothing is sent, so an earlier value is not cleared here.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.Game
{
    public class ViewStateController
    {
        private readonly AnimatorController Animator;

        public ViewStateController(AnimatorController animator)
        {
            this.Animator = animator;
        }

        protected void SetParameterForComponent<T>(AnimationParameter parameter, Entity entity) where T : Component
        {
            bool hasComponent = entity.HasComponent<T>();
            if (hasComponent) 
            {
                Animator.SetParameter(parameter);
            }
        }
    }
}
