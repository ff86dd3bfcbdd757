namespace BravoNor.Engine.Data
{
    /// <summary>
    /// Dates kept on the user (UserService.SetDate / GetDate).
    /// </summary>
    public enum NamedDates
    {
        DateOfLastPvP,
        DateOfLastQuestCompleted,
        DateOfLastSession
    }
}
