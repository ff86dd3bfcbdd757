/*
 * Keeps the last URL in an auto-property, which stays null until set.
 */
namespace BravoNor.Engine
{
    public class LastWwwRequestTracker : ILastWwwRequestTracker
    {
        public string LastWwwRequestUrl { get; set; }
    }
}
