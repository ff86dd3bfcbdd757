using strange.extensions.injector.api;

namespace BravoNor.Common
{
    /// <summary>
    /// A prefab screen handed a context object for its views. Setting Context binds it by its type,
    /// so the screen's views get it injected when they register, which happens as the prefabs are
    /// created.
    /// </summary>
    public class PrefabListLoadableScreenWithContext : PrefabListLoadableScreen
    {
        [Inject]
        public IInjectionBinder InjectionBinder { private get; set; }

        private object ScreenContext;

        public object Context
        {
            get
            {
                return ScreenContext;
            }
            set
            {
                ScreenContext = value;
                InjectionBinder.Unbind(value.GetType());
                InjectionBinder.Bind(value.GetType()).ToValue(value);
            }
        }
    }
}
