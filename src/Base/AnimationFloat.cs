/*
 * Animates a float between two values: GetCurrentValue linearly interpolates from a_from to a_to
 * by the base progress, so PingPong runs back toward a_from.
 */
using Microsoft.Xna.Framework;

namespace Base
{
    public class AnimationFloat : Animation
    {
        private float m_from;
        private float m_to;

        public AnimationFloat(float a_from, float a_to, int a_durationMs)
            : base(a_durationMs)
        {
            m_from = a_from;
            m_to = a_to;
        }

        public float GetCurrentValue()
        {
            return MathHelper.Lerp(m_from, m_to, GetProgress());
        }
    }
}
