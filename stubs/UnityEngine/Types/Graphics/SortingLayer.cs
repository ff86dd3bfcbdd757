// Stand-in for UnityEngine.SortingLayer: the project's sorting layers in render order; "Default" first, others added when first named.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct SortingLayer
    {
        private static readonly List<SortingLayer> Layers = new List<SortingLayer> { new SortingLayer(0, "Default") };

        private SortingLayer(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int id { get; }
        public string name { get; }
        public int value => GetLayerValueFromID(id);

        public static SortingLayer[] layers => Layers.ToArray();

        public static string IDToName(int id)
        {
            SortingLayer layer = Layers.Find(l => l.id == id);
            return layer.name ?? string.Empty;
        }

        public static int NameToID(string name)
        {
            int index = Layers.FindIndex(l => l.name == name);
            if (index >= 0)
            {
                return Layers[index].id;
            }
            if (string.IsNullOrEmpty(name))
            {
                return 0;
            }
            // Unlike Unity, whose layers come only from project settings, this stub adds an
            // unknown name as a new layer.
            var layer = new SortingLayer(Animator.StringToHash(name), name);
            Layers.Add(layer);
            return layer.id;
        }

        public static int GetLayerValueFromID(int id) => Layers.FindIndex(l => l.id == id);
    }
}
