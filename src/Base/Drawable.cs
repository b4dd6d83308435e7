/*
 * A sprite placed in world coordinates and drawn through a DisplayWindow. SpriteRectangle holds
 * the world position and size, and Offset shifts it at draw time. Setting PictureTex resizes the
 * rectangle to the texture while keeping its position. An optional ITextureUpdater can swap the
 * texture during Update, which resizes the rectangle the same way.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class Drawable : Pooled
    {
        protected Rectangle m_spriteRectangle;

        private Texture2D m_pictureTex;

        public int Layer;

        public Point Offset;

        public bool Visible = true;

        public ITextureUpdater TextureUpdater;

        public SpriteEffects CurrentSpriteEffects = SpriteEffects.None;

        public Color TintColor = Color.White;

        public float Rotation;

        public Point RotationCenter;

        public Drawable(ContentManager a_contentManager, string a_pictureTexturePath)
        {
            // A null or empty path leaves the drawable without a texture, and Draw then skips it.
            if (!string.IsNullOrEmpty(a_pictureTexturePath))
            {
                PictureTex = a_contentManager.Load<Texture2D>(a_pictureTexturePath);
            }
        }

        public Drawable(ContentManager a_contentManager, Texture2D a_pictureTexture)
        {
            PictureTex = a_pictureTexture;
        }

        public Texture2D PictureTex
        {
            get { return m_pictureTex; }
            set
            {
                m_pictureTex = value;
                // A null texture keeps the previous size.
                if (value != null)
                {
                    m_spriteRectangle.Width = value.Width;
                    m_spriteRectangle.Height = value.Height;
                }
            }
        }

        public virtual Rectangle SpriteRectangle
        {
            get { return m_spriteRectangle; }
            set { m_spriteRectangle = value; }
        }

        public Rectangle OffsetedSpriteRectangle
        {
            get
            {
                Rectangle rectangle = SpriteRectangle;
                rectangle.Offset(Offset.X, Offset.Y);
                return rectangle;
            }
        }

        public virtual bool HasRotationScope()
        {
            return false;
        }

        public virtual bool Update(GameTime gameTime)
        {
            if (TextureUpdater != null)
            {
                TextureUpdater.Update(gameTime);
                Texture2D texture = TextureUpdater.GetTexture();
                // A null texture from the updater keeps the current one.
                if (texture != null)
                {
                    PictureTex = texture;
                }
            }
            return true;
        }

        public virtual void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            if (!Visible || m_pictureTex == null)
            {
                return;
            }
            Rectangle screenRectangle;
            // Skips sprites wholly outside the window. The screen rectangle is not clipped, so the
            // sprite is drawn at its full zoomed size.
            if (!a_displayWindow.TransformSpriteRectangle(OffsetedSpriteRectangle, out screenRectangle, false))
            {
                return;
            }
            if (HasRotationScope())
            {
                // RotationCenter is passed as the sprite origin, which XNA reads in texture
                // pixels, and Rotation is in radians. Without a rotation scope, both rotation and
                // origin are zero.
                spriteBatch.Draw(m_pictureTex, screenRectangle, null, TintColor, Rotation, new Vector2(RotationCenter.X, RotationCenter.Y), CurrentSpriteEffects, 0f);
            }
            else
            {
                spriteBatch.Draw(m_pictureTex, screenRectangle, null, TintColor, 0f, Vector2.Zero, CurrentSpriteEffects, 0f);
            }
        }
    }
}
