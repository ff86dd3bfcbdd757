// Stand-in for the rules engine's BravoNor.Engine.Effect: something that happens in the match, from a source entity to a target entity.
namespace BravoNor.Engine
{
    public abstract class Effect
    {
        public int SourceId = -1;
        public int TargetId = -1;

        /// <summary>The entities of the match the effect happened in; set when it is routed.</summary>
        public EntityModel Entities;

        public override string ToString()
        {
            return GetType().Name + "(" + SourceId + " -> " + TargetId + ")";
        }
    }
}
