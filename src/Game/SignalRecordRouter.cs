using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Game
{
    /// <summary>
    /// Carries out a record: the game events that act before its animation, its processor, the
    /// pause after it, then the game events that act after it.
    /// </summary>
    public class SignalRecordRouter : RecordExecutor
    {
        [Inject(ExecutableFactoryKeys.Main)]
        public ExecutableFactory MainFactory { private get; set; }

        [Inject(ExecutableFactoryKeys.Delay)]
        public ExecutableFactory DelayFactory { private get; set; }

        [Inject(GameEventRecordProcessorKeys.PreAnimation)]
        public GameEventRecordProcessor PreAnimationProcessor { private get; set; }

        [Inject(GameEventRecordProcessorKeys.PostAnimation)]
        public GameEventRecordProcessor PostAnimationProcessor { private get; set; }

        public void Execute(Record record)
        {
            PreAnimationProcessor.ProcessRecord(record);
            MainFactory.CreateExecutable(record).Execute();
            DelayFactory.CreateExecutable(record).Execute();
            PostAnimationProcessor.ProcessRecord(record);
        }
    }
}
