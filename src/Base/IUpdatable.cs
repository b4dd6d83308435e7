/*
 * Contract for objects updated once per frame, returning a boolean result.
 */
using Microsoft.Xna.Framework;

namespace Base
{
    public interface IUpdatable
    {
        bool Update(GameTime gameTime);
    }
}
