using BravoNor.Engine;
using BravoNor.Engine.Records;
using BravoNor.Engine.Utilities;

namespace BravoNor.Game
{
    /// <summary>
    /// Gives each record the pause that follows it on the board.
    /// </summary>
    public class DelayExecutableFactory : ExecutableFactory
    {
        [Inject]
        public RecordDelayProcessor DelayProcessor { private get; set; }

        public IExecutable CreateExecutable(Record record)
        {
            return new RecordExecutable(record as DataBagRecord, DelayProcessor.ProcessRecord);
        }
    }
}
