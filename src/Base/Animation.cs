/*
 * Timed animation base. Play resets the clock, update adds elapsed milliseconds, and subclasses
 * read a 0..1 progress through GetProgress. PlayingMode decides what happens once the accumulated
 * time reaches the duration: stop, wrap around, or wrap around and reverse direction.
 */
namespace Base
{
    public abstract class Animation
    {
        public enum PlayMode
        {
            Once,
            Loop,
            PingPong
        }

        public enum Interpolation
        {
            Linear
        }

        private PlayMode m_playingMode = PlayMode.Once;
        private Interpolation m_interpolationType = Interpolation.Linear;
        private int m_durationMs;
        private int m_elapsedMs;
        private bool m_isPlaying;
        private bool m_forward = true;

        protected Animation(int a_durationMs)
        {
            m_durationMs = a_durationMs;
        }

        public PlayMode PlayingMode
        {
            get { return m_playingMode; }
            set { m_playingMode = value; }
        }

        public Interpolation InterpolationType
        {
            get { return m_interpolationType; }
            set { m_interpolationType = value; }
        }

        public void Play()
        {
            m_elapsedMs = 0;
            m_forward = true;
            m_isPlaying = true;
        }

        /// <summary>
        /// Does nothing until Play has been called, or after a Once animation has finished.
        /// </summary>
        public void update(int a_elapsedMs)
        {
            if (!m_isPlaying)
            {
                return;
            }
            m_elapsedMs += a_elapsedMs;
            if (m_elapsedMs < m_durationMs)
            {
                return;
            }
            switch (m_playingMode)
            {
                case PlayMode.Once:
                    m_elapsedMs = m_durationMs;
                    m_isPlaying = false;
                    break;
                case PlayMode.Loop:
                    // Keeps the overshoot: with a 1000 ms duration, 950 ms plus a 100 ms step
                    // gives 50, not 0. A zero duration resets to 0 instead of dividing by zero.
                    m_elapsedMs = m_durationMs > 0 ? m_elapsedMs % m_durationMs : 0;
                    break;
                case PlayMode.PingPong:
                    m_elapsedMs = m_durationMs > 0 ? m_elapsedMs % m_durationMs : 0;
                    // Each wrap reverses direction, and GetProgress turns that into 1 - progress.
                    m_forward = !m_forward;
                    break;
            }
        }

        protected float GetProgress()
        {
            // A zero duration counts as finished, with progress 1.
            float progress = m_durationMs > 0 ? (float)m_elapsedMs / m_durationMs : 1f;
            return m_forward ? progress : 1f - progress;
        }
    }
}
