namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// One completed funnel step, with the milliseconds spent reaching it.
    /// </summary>
    public class CopernicusFunnelEvent
    {
        public CopernicusFunnelEventsVersionThree FunnelEvent;
        public int TimeToComplete;
        public bool ActionTaken;
        public int EventSubtype;
    }
}
