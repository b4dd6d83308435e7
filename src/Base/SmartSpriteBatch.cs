/*
 * A sprite batch that lets callers draw in a fixed 1280x720 coordinate space. The ScaledDraw
 * methods multiply positions, rectangles and scales by the ratio of the actual back buffer size to
 * that reference. The ratio is read from the device's presentation parameters on every call, so a
 * resized back buffer is picked up without rebuilding the batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class SmartSpriteBatch : SpriteBatch
    {
        public const float ReferenceWidth = 1280f;
        public const float ReferenceHeight = 720f;

        public SmartSpriteBatch(GraphicsDevice graphicsDevice)
            : base(graphicsDevice)
        {
        }

        public Vector2 Scale
        {
            get
            {
                PresentationParameters parameters = GraphicsDevice.PresentationParameters;
                // For example, a 1920x1080 back buffer gives (1.5, 1.5), while 1280x800 gives
                // (1.0, 1.111), so a change of aspect ratio stretches the image.
                return new Vector2(parameters.BackBufferWidth / ReferenceWidth, parameters.BackBufferHeight / ReferenceHeight);
            }
        }

        private Rectangle ScaleRectangle(Rectangle a_rectangle)
        {
            Vector2 scale = Scale;
            // Truncates toward zero, so at scale 1.5 a rectangle at X 3 with width 5 lands at X 4
            // with width 7.
            return new Rectangle((int)(a_rectangle.X * scale.X), (int)(a_rectangle.Y * scale.Y),
                                 (int)(a_rectangle.Width * scale.X), (int)(a_rectangle.Height * scale.Y));
        }

        public void ScaledDraw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, ScaleRectangle(destinationRectangle), color);
        }

        public void ScaledDraw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            // A uniform float scale becomes a Vector2 once multiplied by Scale, so the sprite
            // stretches with the screen's aspect ratio.
            Draw(texture, position * Scale, sourceRectangle, color, rotation, origin, scale * Scale, effects, layerDepth);
        }

        public void ScaledDraw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            Draw(texture, position * Scale, sourceRectangle, color, rotation, origin, scale * Scale, effects, layerDepth);
        }

        public void ScaledDrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            // Text is scaled by Scale as well, so glyphs keep the same share of the screen.
            DrawString(spriteFont, text, position * Scale, color, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
        }

        public void ScaledDrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            DrawString(spriteFont, text, position * Scale, color, rotation, origin, scale * Scale, effects, layerDepth);
        }
    }
}
