/*
 * Times nested events with a stack of stopwatches. StartEvent pushes one, and EndEvent pops the
 * most recent one and adds its elapsed milliseconds to that category's total. Calls must pair like
 * brackets. An inner event's time is also counted by its outer event's stopwatch, which is still
 * running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BravoNor.Engine.Performance
{
    /// <summary>
    /// Times nested events by category and keeps the total time spent in each.
    /// </summary>
    public class PerfTracker
    {
        private readonly Stack<KeyValuePair<Type, Stopwatch>> Running = new Stack<KeyValuePair<Type, Stopwatch>>();
        private readonly Dictionary<Type, double> TotalMilliseconds = new Dictionary<Type, double>();

        public void StartEvent(Type category, Type eventType, Func<string> describe)
        {
            Running.Push(new KeyValuePair<Type, Stopwatch>(category, Stopwatch.StartNew()));
        }

        public void EndEvent()
        {
            // An EndEvent with nothing running is ignored instead of letting Pop throw.
            if (Running.Count == 0)
            {
                return;
            }
            KeyValuePair<Type, Stopwatch> ended = Running.Pop();
            double total;
            TotalMilliseconds.TryGetValue(ended.Key, out total);
            TotalMilliseconds[ended.Key] = total + ended.Value.Elapsed.TotalMilliseconds;
        }

        public double GetTotalMilliseconds(Type category)
        {
            double total;
            // A category that has never ended an event reports 0.
            return TotalMilliseconds.TryGetValue(category, out total) ? total : 0;
        }
    }
}
