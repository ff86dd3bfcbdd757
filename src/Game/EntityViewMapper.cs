using System.Collections.Generic;
using System.Linq;

namespace BravoNor.Game
{
    /// <summary>
    /// The view that shows each entity of the match (heroes, cards, lanes), by entity id.
    /// </summary>
    public class EntityViewMapper
    {
        private readonly Dictionary<int, ViewObject> Views = new Dictionary<int, ViewObject>();

        public void MapView(int entityId, ViewObject view)
        {
            Views[entityId] = view;
        }

        public void UnmapView(int entityId)
        {
            Views.Remove(entityId);
        }

        /// <summary>
        /// Null when the entity has no view of that type.
        /// </summary>
        public T GetViewObject<T>(int entityId) where T : class
        {
            ViewObject view;
            return Views.TryGetValue(entityId, out view) ? view as T : null;
        }

        public List<ViewObject> GetAllViews()
        {
            return Views.Values.ToList();
        }
    }
}
