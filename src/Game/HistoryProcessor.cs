/*
 * Walks the shared list of history records, starting from the position saved in the model, and
 * logs every record it passes. Each record not yet marked processed is executed and then marked.
 * The walk stops whenever the model is paused, and the model's resumed signal calls ProcessHistory
 * again. Because the position lives in the model, the next call continues from where the last one
 * stopped instead of starting over.
 */
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Game {
    public class HistoryProcessor {
        [Inject]
        public HistoryProcessorModel Model { private get; set; }
        [Inject]
        public History History { private get; set; }
        [Inject]
        public RecordExecutor SignalRecordExecutor { private get; set; }
        [Inject]
        public BravoNor.Engine.ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public BravoNor.Engine.Utilities.EntityStringFormatter Formatter { private get; set; }

        [PostConstruct]
        public void RegisterForModelUpdates() {
            Model.RegisterResumedSignal(ProcessHistory);
        }

        public void ProcessHistory() {
            if (!Model.CanProcess()) {
                return;
            }
            
            var records = History.GetRecords();

            // Count is read on every pass, and the position is kept in the model rather than in a
            // local variable.
            while (Model.CurrentPositionInHistory < records.Count) {
                var record = records[Model.CurrentPositionInHistory];
                LogRecord(record);

                if (!Model.IsRecordProcessed(record)) {
                    SignalRecordExecutor.Execute(record);
                    Model.MarkRecordAsProcessed(record);

                    // dispatching a response may have caused the processor to pause
                    // if so, return from here until it comes back to life.
                    if (!Model.CanProcess()) {
                        // Returning before the increment leaves the position on the record that
                        // was just executed. On resume that record is found already processed, so
                        // it is skipped and the position then advances past it.
                        return;
                    }
                }
                
                Model.CurrentPositionInHistory++;
            }
        }

        private void LogRecord(Record record) {
            ChannelLogger.LogDebug("RECS", () => record.ToDebugString(Formatter));
        }
    }
}
