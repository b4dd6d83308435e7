using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    /// <summary>
    /// SimpleCollisionActor is a collider that can join a ClusterSet. When a set is supplied, both
    /// constructors add the actor to it. Every later OnMove calls Move on that set after the base
    /// move handling. With a null set the actor stays unregistered, and moves are not reported.
    /// </summary>
    public class SimpleCollisionActor : Collider
    {
        private ClusterSet m_clusterSet;

        public SimpleCollisionActor(ContentManager a_contentManager, string a_pictureTexturePath, string a_collisionTexturePath, ClusterSet a_clusterSet, Collider a_collider)
            : base(a_contentManager, a_pictureTexturePath, a_collisionTexturePath, string.Empty)
        {
            Register(a_clusterSet);
        }

        public SimpleCollisionActor(ContentManager a_contentManager, Texture2D a_pictureTexture, Texture2D a_collisionTexture, Color[] a_collisionColorArray, ClusterSet a_clusterSet, Collider a_collider)
            : base(a_contentManager, a_pictureTexture, a_collisionTexture, a_collisionColorArray, string.Empty)
        {
            Register(a_clusterSet);
        }

        private void Register(ClusterSet a_clusterSet)
        {
            m_clusterSet = a_clusterSet;
            if (m_clusterSet != null)
            {
                m_clusterSet.Add(this);
            }
        }

        public override void OnMove()
        {
            // The base runs first, so the set sees the already updated state.
            base.OnMove();
            if (m_clusterSet != null)
            {
                m_clusterSet.Move(this);
            }
        }
    }
}
