/*
 * Moves a point around a circle centred on the origin, advancing the angle by AngularSpeed radians
 * per second of game time. Set must receive parameters before Update does anything; until then
 * Update returns false. Repulse calls are ignored and downward collisions are refused, so
 * collisions never change the orbit.
 */
using System;
using Microsoft.Xna.Framework;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class CircularPositionUpdater : IPositionUpdater
    {
        private CircularPositionUpdaterParams m_params;

        private float m_angle;

        private Vector2 m_position;

        public CircularPositionUpdater(CircularPositionUpdaterParams a_params)
        {
            if (a_params != null)
            {
                Set(a_params);
            }
        }

        public void Set(CircularPositionUpdaterParams a_params)
        {
            m_params = a_params;
            m_angle = a_params.StartAngle;
            // ROTATED_90_1 starts a quarter turn further along the circle than StartAngle.
            if (a_params.CircularPlatformType == ECircularPlatformType.ROTATED_90_1)
            {
                m_angle += MathHelper.PiOver2;
            }
            PlaceOnCircle();
        }

        public Vector2 GetPosition()
        {
            return m_position;
        }

        public void SetPosition(Vector2 a_position)
        {
            m_position = a_position;
        }

        public bool Update(GameTime gameTime)
        {
            if (m_params == null)
            {
                return false;
            }
            // WrapAngle keeps the angle within -π..π so it never grows without bound, e.g. 3.1
            // plus 0.1 wraps to about -3.083.
            m_angle = MathHelper.WrapAngle(m_angle + m_params.AngularSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
            PlaceOnCircle();
            return true;
        }

        private void PlaceOnCircle()
        {
            m_position = new Vector2((float)Math.Cos(m_angle), (float)Math.Sin(m_angle)) * m_params.DistanceToParentPivot;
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
            return false;
        }
    }
}
