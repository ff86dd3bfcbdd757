namespace BravoNor.Application
{
    /// <summary>
    /// Shared switch for the input notifiers; while off they report no input.
    /// </summary>
    public class InputNotifierState
    {
        public bool AllowTouchDetection = true;
    }
}
