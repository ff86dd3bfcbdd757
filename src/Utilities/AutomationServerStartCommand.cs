/*
 * Command that, when executed, starts the injected automation server with the fixed argument 1337.
 */
using BravoNor.Application;

namespace BravoNor.Utilities {
  public class AutomationServerStartCommand : HeroesCommand {
    [Inject]
    public AutomationServerControllerInterface AutomationServer { private get; set; }

    public override void Execute() {
      this.AutomationServer.StartServer(1337);
    }
  }
}
