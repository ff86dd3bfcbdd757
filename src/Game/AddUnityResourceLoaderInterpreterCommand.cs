/*
 * Registers a ResourceLoaderInterpreter wrapping the injected UnityResourceLoader as the
 * lowest-priority interpreter of the main ResourceLoader. When that loader is not an
 * IdInterpreterLoader, it logs an error and adds nothing.
 */
using strange.extensions.context.api;
using strange.extensions.injector.api;
using BravoNor.Common;
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Game
{
  public class AddUnityResourceLoaderInterpreterCommand : TimedCommand
  {
    [Inject] public UnityResourceLoader UnityResourceLoader { private get; set; }
    [Inject] public ResourceLoader ResourceLoader { private get; set; }
    [Inject] public ChannelLogger Log { private get; set; }

    protected override void OnExecute()
    {
      var loader = ResourceLoader as IdInterpreterLoader;

      if (loader == null)
      {
        Log.LogError("ASSET_TASK", "Main ResourceLoader is not an interpretation loader.");
        return;
      }

      var interpreter = new ResourceLoaderInterpreter(this.UnityResourceLoader);
      // Because each command adds its interpreter as the new lowest, the order in which such
      // commands run decides their relative priority.
      loader.AddNewLowestPriorityInterpreter(interpreter);
    }
  }
}
