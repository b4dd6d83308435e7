/*
 * Base level that is itself a Collidable built from one collision texture, holding the layer
 * objects, the hero and a cluster set of collidables. HandleCollision gathers candidates near a
 * collider from the cluster set and from an optional list of other colliders. It tests each
 * candidate and fires the contact trigger of every touched collider, passing the tested collider.
 */
using System.Collections.Generic;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
    public abstract class LevelBase : Collidable
    {
        public List<Drawable> LayerObjectsList = new List<Drawable>();

        public HeroBase CurrentHero;

        public ClusterSet GlobalClusterSet;

        public ContentManager CurrentContentManager;

        /// <summary>
        /// Reused across calls so that no list is allocated per collision test; it is cleared at
        /// the start of each call.
        /// </summary>
        private List<Collidable> m_candidates = new List<Collidable>();

        protected LevelBase(ContentManager a_contentManager, string a_collisionTexturePath, HeroBase a_hero, ClusterSet a_clusterSet)
            : base(a_contentManager, a_collisionTexturePath, a_collisionTexturePath)
        {
            CurrentContentManager = a_contentManager;
            CurrentHero = a_hero;
            GlobalClusterSet = a_clusterSet;
        }

        public void HandleCollision(Collider a_collider, List<Collider> a_others)
        {
            // The collider's earlier results are cleared before any new test runs.
            a_collider.CollisionStructList.Clear();
            m_candidates.Clear();
            Rectangle area = a_collider.CollisionRectangle;
            // Grows the query area by 2 pixels on each side, so colliders that only touch are
            // found; a 10x10 box becomes 14x14.
            area.Inflate(2, 2);
            GlobalClusterSet.GetCollidables(area, m_candidates);
            // Other colliders are considered only when the tested collider is visible, and only
            // visible ones are added, each at most once.
            if (a_others != null && a_collider.Visible)
            {
                foreach (Collider other in a_others)
                {
                    if (other.Visible && !m_candidates.Contains(other))
                    {
                        m_candidates.Add(other);
                    }
                }
            }
            foreach (Collidable candidate in m_candidates)
            {
                // Skipping itself keeps a collider from colliding with its own shape.
                if (candidate != a_collider && a_collider.CollideWith(candidate))
                {
                    Collider other = candidate as Collider;
                    if (other != null && other.CurrentContactTrigger != null)
                    {
                        other.CurrentContactTrigger.OnContact(a_collider);
                    }
                }
            }
        }
    }
}
