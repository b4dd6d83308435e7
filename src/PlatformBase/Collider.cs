/*
 * A moving, non-solid collidable that records its contacts and resolves them by pushing itself out
 * of solids. CollideWith tests for overlap, or for a one-pixel gap below a gravity-driven mover,
 * then passes contact with another Collider to that collider's HandleContact and otherwise calls
 * Repulse. Repulse picks a push direction from where the box was on the previous frame, lets the
 * position updater bounce, then steps one unit at a time until clear. Landing reparents the
 * collider to the solid, and Update drops that parent once they stop touching.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class Collider : Collidable
    {
        /// <summary>
        /// Caps the one-unit steps in Repulse, so stepping stops after 32 units even if the shapes
        /// still overlap.
        /// </summary>
        private static int ms_maxPushDistance = 32;

        /// <summary>
        /// CollideWith appends every contact it finds here.
        /// </summary>
        public List<CollisionStruct> CollisionStructList = new List<CollisionStruct>();

        public HeroContactTrigger CurrentContactTrigger;

        public float InputX;

        protected HorizontalDirection m_hor = HorizontalDirection.Right;

        private EVert m_vert = EVert.None;

        /// <summary>
        /// True only while Parent was set by Land, so Update and Lock release only parents gained
        /// by landing.
        /// </summary>
        private bool m_parentFromLanding;

        private bool m_standing;

        /// <summary>
        /// Standing state from the previous Update; together with m_standing it tells Repulse
        /// whether a floor contact still needs the one-unit lift.
        /// </summary>
        private bool m_wasStanding;

        public Collider(ContentManager a_contentManager, string a_pictureTexturePath, string a_collisionTexturePath, string a_name)
            : base(a_contentManager, a_pictureTexturePath, a_collisionTexturePath)
        {
        }

        public Collider(ContentManager a_contentManager, Texture2D a_pictureTexture, Texture2D a_collisionTexture, Color[] a_collisionColorArray, string a_name)
            : base(a_contentManager, a_pictureTexture, a_collisionTexture, a_collisionColorArray)
        {
        }

        public HorizontalDirection Hor
        {
            get { return m_hor; }
        }

        public EVert Vert
        {
            get { return m_vert; }
        }

        public Vector2 Direction
        {
            get
            {
                if (m_vert == EVert.Up)
                {
                    return new Vector2(0f, -1f);
                }
                if (m_vert == EVert.Down)
                {
                    return new Vector2(0f, 1f);
                }
                return (m_hor == HorizontalDirection.Left) ? new Vector2(-1f, 0f) : new Vector2(1f, 0f);
            }
        }

        public override bool IsSolid()
        {
            return false;
        }

        public virtual void HandleEntry(float a_moveX, float a_moveY, float a_gameTimeDelta)
        {
            if (a_moveX < 0f)
            {
                m_hor = HorizontalDirection.Left;
            }
            else if (a_moveX > 0f)
            {
                m_hor = HorizontalDirection.Right;
            }
            // Positive a_moveY means up, the reverse of screen Y used by Direction: a_moveY 1 sets
            // Vert to Up, which Direction turns into (0, -1).
            if (a_moveY > 0f)
            {
                m_vert = EVert.Up;
            }
            else if (a_moveY < 0f)
            {
                m_vert = EVert.Down;
            }
            else
            {
                m_vert = EVert.None;
            }
            // Zero input leaves InputX at the last non-zero value, so it keeps the last horizontal
            // input.
            if (a_moveX != 0f)
            {
                InputX = a_moveX;
            }
        }

        public virtual bool TestAndHandleJump()
        {
            return false;
        }

        public virtual bool HandleContact(Collider a_collider, ref CollisionStruct a_collisionStruct)
        {
            return true;
        }

        public virtual bool HandleHit(Collidable a_collidable)
        {
            return false;
        }

        public virtual bool ParentOnDownCollision()
        {
            return true;
        }

        public override void Lock(int a_poolIndex, int a_objectIndex)
        {
            // A parent gained by landing is dropped before the base lock runs.
            if (m_parentFromLanding)
            {
                LeaveParent();
            }
            base.Lock(a_poolIndex, a_objectIndex);
        }

        public override bool Update(GameTime gameTime)
        {
            // Standing is rebuilt every frame: it is cleared here and set again by Land, so any
            // landing recorded before this call is discarded.
            m_wasStanding = m_standing;
            m_standing = false;
            if (m_parentFromLanding)
            {
                Collidable parent = Parent as Collidable;
                Rectangle intersection;
                // The parent's box, shifted up one pixel, must still overlap the rider; once it
                // does not, or the parent is hidden or not a Collidable, the rider is released.
                if (parent == null || !parent.Visible || !parent.Overlaps(this, -1, out intersection))
                {
                    LeaveParent();
                }
            }
            return base.Update(gameTime);
        }

        public bool CollideWith(Collidable a_other)
        {
            // Both sides need mask data; a collidable without it never collides here.
            if (a_other == this || a_other.CollisionColorArray == null || CollisionColorArray == null)
            {
                return false;
            }
            CollisionStruct collisionStruct = new CollisionStruct();
            collisionStruct.Object = a_other;
            if (!a_other.Overlaps(this, 0, out collisionStruct.Intersection))
            {
                Rectangle below;
                // The probe below applies only to solids under a collider moved by
                // GravityPositionUpdater, so a body resting on a floor still reports contact each
                // frame.
                if (!a_other.IsSolid() || !(PositionUpdater is GravityPositionUpdater) || !Overlaps(a_other, 1, out below))
                {
                    return false;
                }
                // The contact is stored as a one-pixel strip at this box's bottom edge; its Top is
                // at mine.Bottom, so Repulse treats it as a floor contact.
                collisionStruct.Intersection = new Rectangle(below.X, CollisionRectangle.Bottom, below.Width, 1);
            }
            CollisionStructList.Add(collisionStruct);
            Collider other = a_other as Collider;
            if (other != null)
            {
                other.HandleContact(this, ref collisionStruct);
            }
            else
            {
                // A solid whose updater resolves only downward collisions acts as a one-way floor,
                // so Repulse ignores sideways or downward pushes from it.
                Repulse(a_other, ref collisionStruct, a_other.CollisionUpdater != null && a_other.CollisionUpdater.ResolveOnlyDownCollision());
            }
            return true;
        }

        internal void Repulse(Collidable a_solid, ref CollisionStruct a_collisionStruct, bool a_resolveOnlyDownCollision)
        {
            IPositionUpdater updater = PositionUpdater;
            if (updater == null)
            {
                return;
            }
            Rectangle mine = CollisionRectangle;
            Rectangle solid = a_solid.CollisionRectangle;
            // Floor contact: snap to the floor instead of pushing. Y is floored before DownRepulse
            // and restored afterward, so only the speed flip remains, e.g. 120.7 rests at 120.
            if (a_collisionStruct.Intersection.Top >= mine.Bottom)
            {
                if (updater.AcceptDownCollision(a_resolveOnlyDownCollision))
                {
                    float restingY = (float)System.Math.Floor(updater.GetPosition().Y);
                    updater.DownRepulse(a_solid, !m_wasStanding && !m_standing);
                    updater.SetPosition(new Vector2(updater.GetPosition().X, restingY));
                    Land(a_solid);
                }
                return;
            }
            Point world = WorldPosition;
            Rectangle previous = mine;
            // Moves the box back by the change in world position, e.g. a move from (10, 90) to
            // (10, 95) shifts it up 5.
            previous.Offset(m_previousWorldPosition.X - world.X, m_previousWorldPosition.Y - world.Y);
            Point push;
            // A side the previous box was fully clear of is taken as the side it came from; if it
            // was clear of two, vertical wins because it is tested first.
            if (previous.Bottom <= solid.Top)
            {
                push = new Point(0, -1);
            }
            else if (previous.Top >= solid.Bottom)
            {
                push = new Point(0, 1);
            }
            else if (previous.Right <= solid.Left)
            {
                push = new Point(-1, 0);
            }
            else if (previous.Left >= solid.Right)
            {
                push = new Point(1, 0);
            }
            else if (a_collisionStruct.Intersection.Height <= a_collisionStruct.Intersection.Width)
            {
                push = (mine.Center.Y < solid.Center.Y) ? new Point(0, -1) : new Point(0, 1);
            }
            else
            {
                push = (mine.Center.X < solid.Center.X) ? new Point(-1, 0) : new Point(1, 0);
            }
            // One-way floors stop only pushes upward, so passing through them from below or from
            // the side is allowed.
            if (a_resolveOnlyDownCollision && push.Y >= 0)
            {
                return;
            }
            Vector2 before = updater.GetPosition();
            if (push.Y < 0)
            {
                // An updater that refuses down collisions is neither moved nor landed.
                if (!updater.AcceptDownCollision(a_resolveOnlyDownCollision))
                {
                    return;
                }
                updater.DownRepulse(a_solid, true);
            }
            else if (push.Y > 0)
            {
                updater.UpRepulse(a_solid);
            }
            else if (push.X < 0)
            {
                updater.RightRepulse(a_solid);
            }
            else
            {
                updater.LeftRepulse(a_solid);
            }
            // Stepping happens only if the repulse call already moved the position, so updaters
            // whose repulse methods do nothing are not moved here; each step is one unit along
            // push until Overlaps reports clear or the cap is reached.
            if (updater.GetPosition() != before)
            {
                Rectangle intersection;
                for (int i = 0; i < ms_maxPushDistance && a_solid.Overlaps(this, 0, out intersection); i++)
                {
                    updater.SetPosition(updater.GetPosition() + new Vector2(push.X, push.Y));
                }
            }
            if (push.Y < 0)
            {
                Land(a_solid);
            }
        }

        private void Land(Collidable a_solid)
        {
            // A collider already standing on a landed parent this frame keeps it, so touching a
            // second solid in the same frame does not reparent it.
            bool alreadyStanding = m_standing && m_parentFromLanding;
            m_standing = true;
            if (Parent != a_solid && !alreadyStanding && ParentOnDownCollision() && OnPreReparent())
            {
                Parent = a_solid;
                m_parentFromLanding = true;
                OnReparented();
            }
        }

        private void LeaveParent()
        {
            // Clearing the parent and the landing flag together keeps later Update and Lock calls
            // from releasing it again.
            Parent = null;
            m_parentFromLanding = false;
            OnReparented();
        }
    }
}
