namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// Turns persisted data objects into bytes and fills an existing instance from them.
    /// </summary>
    public interface ISerializationPlatform
    {
        byte[] Serialize(object item);

        void Deserialize(byte[] serialized, object item);
    }
}
