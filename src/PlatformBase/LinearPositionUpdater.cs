/*
 * Moves a position in a straight line toward a target at a fixed speed per second, between two
 * limits. Set loads the parameters, starting at Position and heading for Limit2. On arrival,
 * ping-pong mode swaps the target between the limits; otherwise the position jumps back to Limit1
 * and heads for Limit2 again. The repulse methods do nothing, so collisions leave it unchanged.
 */
using Microsoft.Xna.Framework;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class LinearPositionUpdater : IPositionUpdater
    {
        private LinearPositionUpdaterParams m_params;

        private Vector2 m_position;

        private Vector2 m_target;

        private bool m_pingPong;

        public LinearPositionUpdater(LinearPositionUpdaterParams a_params, bool a_pingPong)
        {
            // Set overwrites this with a_params.PingPong, so the flag counts only when no
            // parameters are given.
            m_pingPong = a_pingPong;
            if (a_params != null)
            {
                Set(a_params);
            }
        }

        public LinearPositionUpdater(Vector2 a_position, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_pingPong)
            : this(new LinearPositionUpdaterParams(a_position, a_speed, a_limit1, a_limit2, a_pingPong), a_pingPong)
        {
        }

        public void Set(LinearPositionUpdaterParams a_params)
        {
            m_params = a_params;
            m_position = a_params.Position;
            m_target = a_params.Limit2;
            m_pingPong = a_params.PingPong;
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
            // Without parameters, it never moves and reports no update.
            if (m_params == null)
            {
                return false;
            }
            // Example: speed 60 and a frame of 1/30 s give a step of 2 pixels.
            float step = m_params.Speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
            Vector2 toTarget = m_target - m_position;
            float distance = toTarget.Length();
            // Snapping on the last step avoids overshoot and a division by zero; a leg of zero
            // length lands here and calls OnReachEnd at once.
            if (distance <= step)
            {
                m_position = m_target;
                OnReachEnd();
            }
            else
            {
                // Moves step pixels along the unit direction toward the target.
                m_position += toTarget * (step / distance);
            }
            return true;
        }

        public virtual void OnReachEnd()
        {
            if (m_pingPong)
            {
                // m_target is only ever assigned one of the limits, so the exact comparison picks
                // the other one.
                m_target = (m_target == m_params.Limit2) ? m_params.Limit1 : m_params.Limit2;
            }
            else
            {
                // The target stays Limit2, so the object repeats the same one-way leg from Limit1.
                m_position = m_params.Limit1;
            }
        }

        public void RightRepulse(Collidable a_collidable)
        {
        }

        public void LeftRepulse(Collidable a_collidable)
        {
        }

        public void UpRepulse(Collidable a_collidable)
        {
        }

        public void DownRepulse(Collidable a_collidable, bool handlePosition)
        {
        }

        public bool AcceptDownCollision(bool a_resolveOnlyDownCollision)
        {
            // Never accepts a down collision.
            return false;
        }
    }
}
