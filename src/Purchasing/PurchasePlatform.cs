/*
 * Lists iOS, Android and Cheat as purchase platforms, with values 0 to 2.
 */
namespace BravoNor.Purchasing
{
    public enum PurchasePlatform
    {
        iOS,
        Android,
        Cheat
    }
}
