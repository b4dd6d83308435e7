/*
 * Animates by cycling through loaded textures on a millisecond clock. Each frame shows for
 * m_frameTime ms, and one cycle covers m_frameCount frames. Update advances the clock at most once
 * per distinct total game time and calls OnLoop whenever the clock wraps.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class LinearTextureUpdater : ITextureUpdater
    {
        public int Clock;

        private Texture2D[] m_textures;

        private int m_frameTime;

        private int m_frameCount;

        private TimeSpan m_lastUpdateTime = TimeSpan.MinValue;

        public LinearTextureUpdater(ContentManager a_contentManager, string[] a_texturePaths, int a_frameTime, uint a_frameCount)
        {
            m_textures = new Texture2D[a_texturePaths.Length];
            for (int i = 0; i < a_texturePaths.Length; i++)
            {
                m_textures[i] = a_contentManager.Load<Texture2D>(a_texturePaths[i]);
            }
            // Both are kept at least 1, so the division and modulo in CurrentFrame never divide by
            // zero; the count is also capped at the number of textures.
            m_frameTime = Math.Max(1, a_frameTime);
            m_frameCount = Math.Max(1, Math.Min((int)a_frameCount, m_textures.Length));
        }

        private int CurrentFrame
        {
            // Example: frame time 100, count 4 and clock 250 give frame 2.
            get { return (Clock / m_frameTime) % m_frameCount; }
        }

        public Texture2D GetTexture()
        {
            return m_textures[CurrentFrame];
        }

        public void SetTexture(Texture2D a_texture)
        {
            // Replaces only the texture of the current frame.
            m_textures[CurrentFrame] = a_texture;
        }

        public virtual bool Update(GameTime gameTime)
        {
            // Skips a second call with the same total time, so one updater shared by several
            // objects, as IChaser does, advances once per frame; a total time of zero is never
            // skipped.
            if (gameTime.TotalGameTime == m_lastUpdateTime && gameTime.TotalGameTime != TimeSpan.Zero)
            {
                return false;
            }
            m_lastUpdateTime = gameTime.TotalGameTime;
            int loopTime = m_frameTime * m_frameCount;
            Clock += (int)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (Clock >= loopTime)
            {
                // Modulo instead of subtraction also handles a frame longer than a whole loop, and
                // OnLoop still runs once.
                Clock %= loopTime;
                OnLoop();
            }
            return true;
        }

        public virtual void OnLoop()
        {
        }
    }
}
