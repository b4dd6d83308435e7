// Stands in for Microsoft.Xna.Framework.Storage (XNA's save-device API, not in MonoGame).
// The game only imports the namespace; it calls none of it (its files go through Base.Serializer).
namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
    }

    public sealed class StorageContainer
    {
    }
}
