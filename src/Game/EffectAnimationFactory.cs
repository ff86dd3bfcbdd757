using strange.extensions.injector.api;

namespace BravoNor.Game
{
    /// <summary>
    /// Creates animations with their injected members filled.
    /// </summary>
    public class EffectAnimationFactory
    {
        [Inject]
        public IInjector Injector { private get; set; }

        public T CreateEffectAnimation<T>() where T : EffectAnimation, new()
        {
            var animation = new T();
            Injector.Inject(animation);
            return animation;
        }
    }
}
