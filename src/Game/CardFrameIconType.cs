/*
 * The icons a card frame can show: two basic stat icons, then the rest.
 */
namespace BravoNor.Game
{
    public enum CardFrameIconType
    {
        BasicAttack,
        BasicHealth,
        Armor,
        Deadly,
        Frenzy,
        Multi,
        Strikethrough,
        Truestrike,
        Unhurtable,
        Ambush
    }
}
