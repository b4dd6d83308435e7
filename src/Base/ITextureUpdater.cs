/*
 * Updatable object that holds a texture which callers can read or replace.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public interface ITextureUpdater : IUpdatable
    {
        Texture2D GetTexture();

        void SetTexture(Texture2D a_texture);
    }
}
