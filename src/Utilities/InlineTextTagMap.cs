/*
 * A serializable asset that holds a list of tag-to-text pairs, with the list hidden from the
 * default inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Utilities
{

    public class InlineTextTagMap : ScriptableObject
    {
        [HideInInspector]
        public List<InlineTextTagMapEntry> Mappings;
    }

    [System.Serializable]
    public class InlineTextTagMapEntry
    {
        public string Tag;
        public string Text;
    }

}
