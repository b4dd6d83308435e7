/*
 * Bundles the graphics device, frame time, sprite batch and current draw offset that controls use
 * while drawing.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Controls
{
    public sealed class DrawContext
    {
        public GraphicsDevice Device;
        public GameTime GameTime;
        public SmartSpriteBatch SpriteBatch;
        public Vector2 DrawOffset;
    }
}
