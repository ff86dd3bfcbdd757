namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// Does nothing; stands where no action applies.
    /// </summary>
    public class NullExecutable : IExecutable
    {
        public void Execute()
        {
        }
    }
}
