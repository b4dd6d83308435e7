using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    // Composes sprites at run time: draws layers (TextureBuilderEntry) cut from its source textures into a render target.
    public class TextureBuilder
    {
        protected Texture2D[] m_textures;

        public GraphicsDevice GraphicsDevice { get; set; }

        public TextureBuilder(GraphicsDevice a_graphicsDevice, ContentManager a_content, string[] a_texturePaths)
        {
            GraphicsDevice = a_graphicsDevice;
            m_textures = new Texture2D[a_texturePaths.Length];
            for (int i = 0; i < a_texturePaths.Length; i++)
            {
                m_textures[i] = a_content.Load<Texture2D>(a_texturePaths[i]);
            }
        }

        protected void BuildTexture(TextureBuilderEntry[] a_entries, SpriteBatch a_spriteBatch, int a_width, int a_height, ref RenderTarget2D a_renderTarget)
        {
            BuildTexture(a_entries, a_spriteBatch, a_width, a_height, ref a_renderTarget, 0f, Vector2.Zero);
        }

        // Clears a_renderTarget (made anew when missing, disposed or of another size) and draws the entries
        // in order, the whole picture turned by a_rotation around a_rotationOrigin.
        protected void BuildTexture(TextureBuilderEntry[] a_entries, SpriteBatch a_spriteBatch, int a_width, int a_height, ref RenderTarget2D a_renderTarget, float a_rotation, Vector2 a_rotationOrigin)
        {
            if (a_renderTarget == null || a_renderTarget.IsDisposed || a_renderTarget.Width != a_width || a_renderTarget.Height != a_height)
            {
                a_renderTarget = new RenderTarget2D(GraphicsDevice, a_width, a_height, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
            }

            RenderTargetBinding[] previousTargets = GraphicsDevice.GetRenderTargets();
            GraphicsDevice.SetRenderTarget(a_renderTarget);
            GraphicsDevice.Clear(Color.Transparent);

            a_spriteBatch.Begin();
            for (int i = 0; i < a_entries.Length; i++)
            {
                TextureBuilderEntry entry = a_entries[i];
                Texture2D texture = m_textures[entry.TextureIndex];
                if (texture == null || entry.Scale == 0f)
                {
                    continue;
                }
                // The entry's point that lies on the rotation origin, in source pixels.
                Vector2 origin = (a_rotationOrigin - entry.DestOffset) / entry.Scale;
                a_spriteBatch.Draw(texture, a_rotationOrigin, entry.SourceRect, entry.Color, a_rotation, origin, entry.Scale, SpriteEffects.None, 0f);
            }
            a_spriteBatch.End();

            GraphicsDevice.SetRenderTargets(previousTargets);
        }
    }
}
