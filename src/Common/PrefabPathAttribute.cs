using System;

namespace BravoNor.Common
{
    /// <summary>
    /// Marks a string field as the resource path of an asset of AssetType, for the editor's asset
    /// picker.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PrefabPathAttribute : Attribute
    {
        public readonly Type AssetType;

        public PrefabPathAttribute(Type assetType)
        {
            AssetType = assetType;
        }
    }
}
