/*
 * Gives a movable sprite a collision shape: a box at its world position sized by a collision
 * texture, plus that texture's pixels for per-pixel tests. Overlaps first intersects the boxes;
 * only if both sides allow pixel precision does it scan the shared area for a point that is opaque
 * in both masks. An optional collision updater runs after the base update on each Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class Collidable : Movable
    {
        private Texture2D m_collisionTex;

        public Color[] CollisionColorArray;

        public SimpleCollisionUpdater CollisionUpdater;

        public Collidable(ContentManager a_contentManager, string a_pictureTexturePath, string a_collisionTexturePath)
            : base(a_contentManager, a_pictureTexturePath)
        {
            if (!string.IsNullOrEmpty(a_collisionTexturePath))
            {
                CollisionTex = a_contentManager.Load<Texture2D>(a_collisionTexturePath);
            }
        }

        public Collidable(ContentManager a_contentManager, Texture2D a_pictureTexture, Texture2D a_collisionTexture, Color[] a_collisionColorArray)
            : base(a_contentManager, a_pictureTexture)
        {
            m_collisionTex = a_collisionTexture;
            CollisionColorArray = a_collisionColorArray;
        }

        public Texture2D CollisionTex
        {
            get { return m_collisionTex; }
            set
            {
                m_collisionTex = value;
                if (value != null)
                {
                    // Reading the texture once into a flat row-major array lets Overlaps test
                    // alpha per pixel without reading the texture again.
                    CollisionColorArray = new Color[value.Width * value.Height];
                    value.GetData<Color>(CollisionColorArray);
                }
                else
                {
                    CollisionColorArray = null;
                }
            }
        }

        public virtual Rectangle CollisionRectangle
        {
            get
            {
                Point world = WorldPosition;
                if (m_collisionTex == null)
                {
                    // With no collision texture the box has zero size, so its intersection is
                    // empty and Overlaps returns false.
                    return new Rectangle(world.X, world.Y, 0, 0);
                }
                return new Rectangle(world.X, world.Y, m_collisionTex.Width, m_collisionTex.Height);
            }
        }

        public virtual bool IsSolid()
        {
            return true;
        }

        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (CollisionUpdater != null)
            {
                CollisionUpdater.Update(gameTime);
            }
            return true;
        }

        public bool Overlaps(Collidable a_other, int a_offsetY, out Rectangle a_intersection)
        {
            Rectangle mine = CollisionRectangle;
            // a_offsetY shifts only this side's box: Collider uses 1 to probe one pixel below
            // itself, and -1 so that a parent checks one pixel above its rider.
            mine.Offset(0, a_offsetY);
            Rectangle other = a_other.CollisionRectangle;
            a_intersection = Rectangle.Intersect(mine, other);
            if (a_intersection.Width <= 0 || a_intersection.Height <= 0)
            {
                return false;
            }
            if (!IsPixelPrecise() || !a_other.IsPixelPrecise())
            {
                return true;
            }
            int mineWidth = m_collisionTex.Width;
            int otherWidth = a_other.m_collisionTex.Width;
            for (int y = a_intersection.Top; y < a_intersection.Bottom; y++)
            {
                for (int x = a_intersection.Left; x < a_intersection.Right; x++)
                {
                    // Row-major index of the world pixel in each mask, e.g. a box at x 100 and
                    // width 16 maps world pixel (103, top row) to index 3. A hit needs non-zero
                    // alpha in both masks.
                    if (CollisionColorArray[(x - mine.X) + (y - mine.Y) * mineWidth].A != 0
                        && a_other.CollisionColorArray[(x - other.X) + (y - other.Y) * otherWidth].A != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool IsPixelPrecise()
        {
            // Pixel tests need this side's mask, and an updater can switch them off; when either
            // side fails this, box overlap alone decides.
            return CollisionColorArray != null && (CollisionUpdater == null || CollisionUpdater.IsPixelPrecise());
        }
    }
}
