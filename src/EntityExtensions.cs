using BravoNor.Engine;
using BravoNor.Engine.Components;

/// <summary>
/// This is an Extension class. Basically, we want to give a set of C# functions to the Entity class
/// definition WITHOUT having to write the whole damn definition as C# language doesn't allow for setting
/// member functions outside of the class definition, but it does allow for Extension functions.
/// </summary>
public static class EntityExtensions
{
    /// <summary>
    /// Any entity without the Plants component counts as Zombies.
    /// </summary>
    public static FactionType GetFaction(this Entity entity)
    {
        var faction = entity.HasComponent<Plants>() ? FactionType.Plants : FactionType.Zombies;
        return faction;
    }
}
