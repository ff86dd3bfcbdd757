// Stand-in for the rules engine's BravoNor.Engine.Utilities.EntityStringFormatter: names entities in debug strings.
namespace BravoNor.Engine.Utilities
{
    public class EntityStringFormatter
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public string Format(int entityId)
        {
            Entity entity = EntityModel == null ? null : EntityModel.GetEntityById(entityId);
            return entity == null ? entityId.ToString() : entity.ToString();
        }
    }
}
