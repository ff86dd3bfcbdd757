/*
 * Holds the shared state for the history walk: the index of the next record, the list of records
 * already executed, and a run flag. Pause clears the flag. Resume sets the flag and dispatches the
 * resumed signal only when it was cleared, so repeated Resume calls notify listeners just once.
 */
using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using BravoNor.Engine;

namespace BravoNor.Game {
    public class HistoryProcessorModel {
        private readonly Signal ModelResumedSignal = new Signal();

        public List<Record> ProcessedRecords = new List<Record>();

        public int CurrentPositionInHistory = 0;
        public int CurrentTurnInHistory = 0;

        private bool CanRun = true;

        public void RegisterResumedSignal(Action action) {
            ModelResumedSignal.AddListener(action);
        }

        public bool IsRecordProcessed(Record record) {
            // This is a linear scan of the list, so its cost grows with the number of processed
            // records.
            return ProcessedRecords.Contains(record);
        }

        public void MarkRecordAsProcessed(Record record) {
            ProcessedRecords.Add(record);
        }

        public void Pause() {
            CanRun = false;
        }

        public void Resume() {
            if (CanRun) {
                return;
            }
            CanRun = true;
            NotifyResume();
        }

        private void NotifyResume() {
            ModelResumedSignal.Dispatch();
        }

        public bool CanProcess() {
            return CanRun;
        }
    }
}
