/*
 * A single check that returns whether the user qualifies, as a bool.
 */
namespace BravoNor.LocalNotifications
{
    public interface UserStateCondition
    {
        bool UserQualifies();
    }
}
