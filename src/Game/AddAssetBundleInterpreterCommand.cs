/*
 * Registers an AssetBundleInterpreter, built from the bundle manager and path provider, as the
 * lowest-priority interpreter of the main resource loader. If the injected ResourceLoader is not
 * an IdInterpreterLoader, it logs an error on the ASSET_TASK channel and adds nothing.
 */
using strange.extensions.context.api;
using strange.extensions.injector.api;
using BravoNor.Common;
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Game
{
  public class AddAssetBundleInterpreterCommand : TimedCommand
  {
    [Inject] public AssetBundleManager AssetBundleManager { private get; set; }
    [Inject] public AssetPathProviderInterface PathProvider { private get; set; }
    [Inject] public ResourceLoader ResourceLoader { private get; set; }
    [Inject] public ChannelLogger Log { private get; set; }

    protected override void OnExecute()
    {
      var loader = ResourceLoader as IdInterpreterLoader;

      if(loader == null)
      {
        Log.LogError("ASSET_TASK", "ResourceLoader is not an interpretation loader.");
        return;
      }

      var interpreter = new AssetBundleInterpreter(AssetBundleManager, PathProvider);

      // A later call to AddNewLowestPriorityInterpreter would place its interpreter below this
      // one.
      loader.AddNewLowestPriorityInterpreter(interpreter);
    }
  }
}
