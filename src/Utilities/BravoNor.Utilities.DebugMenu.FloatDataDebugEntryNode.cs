/*
 * Float value that steps by a fixed interval, 1 by default. Each step goes through Data and so
 * dispatches the change signal; Increment(n) repeats the step n times.
 */
namespace BravoNor.Utilities
{
    public class FloatDataDebugEntryNode : DataDebugEntryNode<float>
    {
        private readonly float StepInterval;
        
        public FloatDataDebugEntryNode(float stepInterval = 1f)
        {
            StepInterval = stepInterval;
        }

        public override void Increment()
        {
            Data += StepInterval;
        }

        public override void Decrement()
        {
            Data -= StepInterval;
        }
    }
}
