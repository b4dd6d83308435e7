/*
 * Integrates a gravity-driven position in fixed steps of 1/60 s. HandleEntry stores stick input
 * for one frame. Update turns that input into horizontal acceleration, applies friction, gravity
 * and the speed limits on each step, and moves the position by the speed. It then clears the
 * input, so input must be fed again before every Update. The repulse methods cancel speed and
 * nudge the position one pixel away from a contact, and vertical speed is tracked both capped and
 * uncapped.
 */
using System;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    public class GravityPositionUpdater : IPositionUpdater
    {
        /// <summary>
        /// Multiplier on acceleration while input opposes the current horizontal motion; at 1,
        /// turning around is as quick as speeding up.
        /// </summary>
        public static float NervesRatio = 1f;

        private const float StepSeconds = 1f / 60f;

        public bool IsActive = true;

        protected Vector2 m_position;

        protected Vector2 m_speed;

        /// <summary>
        /// Vertical speed before the fall-speed cap, so gravity keeps adding to it past the cap;
        /// both Speed setters reset it to the set value.
        /// </summary>
        protected float m_unclampedSpeedY;

        protected float m_maxSpeedX;

        /// <summary>
        /// Added once per step after scaling by 1/60; DefaultGravity's 14 adds about 0.233 pixels
        /// per step to the vertical speed.
        /// </summary>
        protected Vector2 m_gravity;

        /// <summary>
        /// Per-step multiplier on horizontal speed; a value below 1 slows the object while there is
        /// no input.
        /// </summary>
        protected float m_friction;

        protected float m_maxFallSpeed;

        protected float m_acceleration;

        protected float m_inputX;

        protected float m_inputY;

        public GravityPositionUpdater(Vector2 a_position, Vector2 a_speed, float a_maxSpeedX, Vector2 a_gravity, float a_friction, float a_maxFallSpeed, float a_acceleration)
        {
            m_position = a_position;
            m_maxSpeedX = a_maxSpeedX;
            m_gravity = a_gravity;
            m_friction = a_friction;
            m_maxFallSpeed = a_maxFallSpeed;
            m_acceleration = a_acceleration;
            Speed = a_speed;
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
            set
            {
                m_speed = value;
                // Also resets the uncapped vertical speed, so a jump or stop set through Speed or
                // SpeedY is not undone by fall speed accumulated earlier.
                m_unclampedSpeedY = value.Y;
            }
        }

        public float SpeedX
        {
            get { return m_speed.X; }
            set { m_speed.X = value; }
        }

        public float SpeedY
        {
            get { return m_speed.Y; }
            set
            {
                m_speed.Y = value;
                m_unclampedSpeedY = value;
            }
        }

        public float UnclampedSpeedY
        {
            get { return m_unclampedSpeedY; }
        }

        public Vector2 GetPosition()
        {
            return m_position;
        }

        public void SetPosition(Vector2 a_position)
        {
            m_position = a_position;
        }

        public void HandleEntry(float a_moveX, float a_moveY, float a_gameTimeDelta)
        {
            m_inputX = a_moveX;
            m_inputY = a_moveY;
        }

        public virtual bool Update(GameTime gameTime)
        {
            if (!IsActive)
            {
                m_inputX = 0f;
                m_inputY = 0f;
                return false;
            }
            // Speeds are pixels per step of 1/60 s: a frame of the 30 fps game makes two steps.
            int steps = Math.Max(1, (int)Math.Round(gameTime.ElapsedGameTime.TotalSeconds / StepSeconds));
            // A zero elapsed time still runs one step, and a long frame of 0.1 s runs 6 steps.
            for (int i = 0; i < steps; i++)
            {
                float acceleration = m_inputX * m_acceleration * StepSeconds;
                // Scaled by NervesRatio only when input and speed point opposite ways; zero input
                // or zero speed skips the scaling.
                if (m_inputX != 0f && m_speed.X != 0f && Math.Sign(m_inputX) != Math.Sign(m_speed.X))
                {
                    acceleration *= NervesRatio;
                }
                // Example: friction 0.9, speed 2, input 1, acceleration 60 and limit 3 give 2*0.9
                // + 1 = 2.8, which is inside the clamp.
                m_speed.X = MathHelper.Clamp(m_speed.X * m_friction + acceleration + m_gravity.X * StepSeconds, -m_maxSpeedX, m_maxSpeedX);
                m_unclampedSpeedY += m_gravity.Y * StepSeconds;
                // The position then moves by the capped speed, in pixels per step.
                m_speed.Y = Math.Min(m_unclampedSpeedY, m_maxFallSpeed);
                m_position += m_speed;
            }
            // Input lasts for one Update only; without a new HandleEntry, the next frame has no
            // acceleration.
            m_inputX = 0f;
            m_inputY = 0f;
            return true;
        }

        /// <summary>
        /// Stops horizontal motion and steps one pixel left, away from a contact on the right.
        /// </summary>
        public virtual void RightRepulse(Collidable a_collidable)
        {
            SpeedX = 0f;
            PositionX -= 1f;
        }

        public virtual void LeftRepulse(Collidable a_collidable)
        {
            SpeedX = 0f;
            PositionX += 1f;
        }

        /// <summary>
        /// Only upward speed is cancelled, so touching from below while already falling keeps the
        /// fall speed; the position still moves one pixel down.
        /// </summary>
        public virtual void UpRepulse(Collidable a_collidable)
        {
            if (SpeedY < 0f)
            {
                SpeedY = 0f;
            }
            PositionY += 1f;
        }

        /// <summary>
        /// With handlePosition false, the caller keeps the position while vertical motion is still
        /// stopped.
        /// </summary>
        public virtual void DownRepulse(Collidable a_collidable, bool handlePosition)
        {
            SpeedY = 0f;
            if (handlePosition)
            {
                PositionY -= 1f;
            }
        }

        /// <summary>
        /// With the flag set, a down collision is accepted only while the object is not moving up.
        /// </summary>
        public bool AcceptDownCollision(bool a_resolveOnlyDownCollision)
        {
            return !a_resolveOnlyDownCollision || m_speed.Y >= 0f;
        }
    }
}
