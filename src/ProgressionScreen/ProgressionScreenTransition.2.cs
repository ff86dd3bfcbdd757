namespace BravoNor.ProgressionScreen
{
    /// <summary>
    /// Call SetupNextScreen before Start.
    /// </summary>
    public interface ProgressionScreenTransition
    {
        void SetupNextScreen();

        void Start();
    }
}
