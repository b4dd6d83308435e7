using Base;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    /// <summary>
    /// An updatable that on each Update asks its collider to collide with its collidable. It
    /// returns false when there is no collider or when both references are the same object. The two
    /// virtual flags default to false.
    /// </summary>
    public class SimpleCollisionUpdater : IUpdatable
    {
        private Collidable m_collidable;

        private Collider m_collider;

        public SimpleCollisionUpdater(Collidable a_collidable, Collider a_collider)
        {
            m_collidable = a_collidable;
            m_collider = a_collider;
        }

        public virtual bool IsPixelPrecise()
        {
            return false;
        }

        public virtual bool ResolveOnlyDownCollision()
        {
            return false;
        }

        public bool Update(GameTime gameTime)
        {
            // Comparing the references skips self-collision without calling CollideWith.
            if (m_collider == null || m_collider == m_collidable)
            {
                return false;
            }
            return m_collider.CollideWith(m_collidable);
        }
    }
}
