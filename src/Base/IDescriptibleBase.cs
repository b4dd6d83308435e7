/*
 * Minimal contract for anything that can supply a thumbnail texture.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public interface IDescriptibleBase
    {
        Texture2D GetThumbnail();
    }
}
