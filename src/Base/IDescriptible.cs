/*
 * Contract for objects that supply descriptions, thumbnails and drawn detail text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public interface IDescriptible : IDescriptibleBase
    {
        IObjectDescription GetGenericDescription();

        Texture2D GetThumbnailBackground();

        void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont);
    }
}
