/*
 * A collision updater that reports pixel-precise checking. It returns a down-only resolution flag
 * fixed at construction, and the update itself is inherited unchanged.
 */
namespace PlatformBase
{
    public class RefinedCollisionUpdater : SimpleCollisionUpdater
    {
        /// <summary>
        /// This flag is set once in the constructor and never changes afterwards.
        /// </summary>
        private bool m_resolveOnlyDownCollision;

        public RefinedCollisionUpdater(Collidable a_collidable, Collider a_collider, bool a_resolveOnlyDownCollision)
            : base(a_collidable, a_collider)
        {
            m_resolveOnlyDownCollision = a_resolveOnlyDownCollision;
        }

        public override bool IsPixelPrecise()
        {
            return true;
        }

        public override bool ResolveOnlyDownCollision()
        {
            return m_resolveOnlyDownCollision;
        }
    }
}
