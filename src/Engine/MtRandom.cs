namespace BravoNor.Engine
{
    /// <summary>
    /// The context's shared random source, bound per context; nothing draws from it yet.
    /// </summary>
    public class MtRandom
    {
    }
}
