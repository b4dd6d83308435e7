/*
 * Platform is a solid actor. On contact it runs the base contact handling first, then calls
 * Repulse on the collider that touched it. The last Repulse argument is true only when a
 * CollisionUpdater is set and that updater asks to resolve only downward collisions. It always
 * reports the contact as handled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class Platform : SimpleCollisionActor
    {
        public Platform(ContentManager a_contentManager, string a_pictureTexturePath, string a_collisionTexturePath, ClusterSet a_clusterSet, Collider a_collider)
            : base(a_contentManager, a_pictureTexturePath, a_collisionTexturePath, a_clusterSet, a_collider)
        {
        }

        public Platform(ContentManager a_contentManager, Texture2D a_pictureTexture, Texture2D a_collisionTexture, Color[] a_collisionColorArray, ClusterSet a_clusterSet, Collider a_collider)
            : base(a_contentManager, a_pictureTexture, a_collisionTexture, a_collisionColorArray, a_clusterSet, a_collider)
        {
        }

        public override bool IsSolid()
        {
            return true;
        }

        public override bool HandleContact(Collider a_collider, ref CollisionStruct a_collisionStruct)
        {
            base.HandleContact(a_collider, ref a_collisionStruct);
            // The null check comes first so that a platform with no updater passes false instead
            // of throwing.
            a_collider.Repulse(this, ref a_collisionStruct, CollisionUpdater != null && CollisionUpdater.ResolveOnlyDownCollision());
            return true;
        }
    }
}
