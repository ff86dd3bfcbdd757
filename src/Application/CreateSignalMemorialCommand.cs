/*
 * Execution is empty; running the command only makes the injector supply its SignalMemorial.
 */
namespace BravoNor.Application {
    public class CreateSignalMemorialCommand : TimedCommand {
        public CreateSignalMemorialCommand() {
        }

        [Inject]
        public SignalMemorial Memorial { private get; set; }

        protected override void OnExecute() { }
    }
}
