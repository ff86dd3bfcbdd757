// Stand-in for UnityEngine.Renderer: holds its material, sorting and a property block; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private MaterialPropertyBlock Block;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }

        public string sortingLayerName
        {
            get => SortingLayer.IDToName(sortingLayerID);
            set => sortingLayerID = SortingLayer.NameToID(value);
        }

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (Block == null)
            {
                properties.Clear();
            }
            else
            {
                properties.Properties.CopyFrom(Block.Properties);
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null)
            {
                Block = null;
                return;
            }
            Block = Block ?? new MaterialPropertyBlock();
            Block.Properties.CopyFrom(properties.Properties);
        }
    }
}
