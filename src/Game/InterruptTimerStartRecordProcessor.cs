namespace BravoNor.Game
{
    /// <summary>
    /// A player answers out of turn (e.g. picks a target) on a timer of Amount milliseconds, started
    /// as a main phase's timer is.
    /// </summary>
    public class InterruptTimerStartRecordProcessor : MainPhaseTurnTimerStartRecordProcessor
    {
    }
}
