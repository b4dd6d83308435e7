/*
 * Moves a position by a fixed velocity on each Update, regardless of elapsed time, so speed is in
 * units per update. Each repulse method forces one speed axis to point away from the solid and
 * nudges the position one unit off it. Collider.Repulse then keeps stepping while the shapes still
 * overlap.
 */
using System;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    public class BouncingPositionUpdater : IPositionUpdater
    {
        protected Vector2 m_position;

        protected Vector2 m_speed;

        /// <summary>
        /// Kept apart from m_speed so that ResetSpeed can restore the constructor speed after
        /// bounces or SpeedX/SpeedY edits.
        /// </summary>
        private Vector2 m_initialSpeed;

        public BouncingPositionUpdater(Vector2 a_position, Vector2 a_speed)
        {
            m_position = a_position;
            m_speed = a_speed;
            m_initialSpeed = a_speed;
        }

        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public float PositionX
        {
            get { return m_position.X; }
            set { m_position.X = value; }
        }

        public float PositionY
        {
            get { return m_position.Y; }
            set { m_position.Y = value; }
        }

        public Vector2 Speed
        {
            get { return m_speed; }
            set { m_speed = value; }
        }

        public float SpeedX
        {
            get { return m_speed.X; }
            set { m_speed.X = value; }
        }

        public float SpeedY
        {
            get { return m_speed.Y; }
            set { m_speed.Y = value; }
        }

        public void ResetSpeed()
        {
            m_speed = m_initialSpeed;
        }

        public Vector2 GetPosition()
        {
            return m_position;
        }

        public void SetPosition(Vector2 a_position)
        {
            m_position = a_position;
        }

        public virtual bool Update(GameTime gameTime)
        {
            m_position += m_speed;
            return true;
        }

        public virtual void RightRepulse(Collidable a_collidable)
        {
            // Negating the absolute value makes the bounce repeatable: a wall on the right leaves
            // X speed negative whatever its sign was, e.g. 3 and -3 both become -3.
            m_speed.X = -Math.Abs(m_speed.X);
            m_position.X -= 1f;
        }

        public virtual void LeftRepulse(Collidable a_collidable)
        {
            m_speed.X = Math.Abs(m_speed.X);
            m_position.X += 1f;
        }

        public virtual void UpRepulse(Collidable a_collidable)
        {
            m_speed.Y = Math.Abs(m_speed.Y);
            m_position.Y += 1f;
        }

        /// <summary>
        /// Collider.Repulse passes false for a floor contact when the collider was standing last
        /// update or has already landed this update, so a resting body is not lifted every frame.
        /// </summary>
        public virtual void DownRepulse(Collidable a_collidable, bool handlePosition)
        {
            m_speed.Y = -Math.Abs(m_speed.Y);
            if (handlePosition)
            {
                m_position.Y -= 1f;
            }
        }

        /// <summary>
        /// Always accepts, so floors stop this updater even when only downward collisions are
        /// resolved.
        /// </summary>
        public bool AcceptDownCollision(bool a_resolveOnlyDownCollision)
        {
            return true;
        }
    }
}
