/*
 * Gravity updater that pushes the vertical speed upward before the normal gravity steps run, when
 * the jet pack is allowed and vertical input is positive.
 */
using System;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    public class GravityJetPositionUpdater : GravityPositionUpdater
    {
        public bool IsJetPackAllowed;

        public GravityJetPositionUpdater(Vector2 a_position, Vector2 a_speed, float a_maxSpeedX, Vector2 a_gravity, float a_friction, float a_maxFallSpeed, float a_acceleration)
            : base(a_position, a_speed, a_maxSpeedX, a_gravity, a_friction, a_maxFallSpeed, a_acceleration)
        {
        }

        public override bool Update(GameTime gameTime)
        {
            if (IsActive && IsJetPackAllowed && m_inputY > 0f)
            {
                float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Subtracts gravity plus acceleration, scaled by input and elapsed seconds, so
                // full input outweighs gravity. The -m_maxFallSpeed bound caps upward speed.
                // Example: gravity 14, acceleration 10, input 1 and 1/30 s lower the speed by 0.8.
                SpeedY = Math.Max(m_speed.Y - (m_gravity.Y + m_acceleration) * m_inputY * seconds, -m_maxFallSpeed);
            }
            return base.Update(gameTime);
        }
    }
}
