namespace BravoNor.Game
{
    /// <summary>
    /// The turn timers of the match; clearing stops every one still running.
    /// </summary>
    public class TurnTimerStack
    {
        [Inject]
        public TurnTimerModel TurnTimerModel { private get; set; }

        public void Clear()
        {
            TurnTimerModel.Stop();
        }
    }
}
