namespace LanroNix.Utilities
{
    public interface ITimer
    {
        void Start(float timeoutInSeconds);

        /// <summary>
        /// True once the timeout given to Start has passed.
        /// </summary>
        bool TimeoutExceeded();
    }
}
