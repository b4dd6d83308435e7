/*
 * Draws a chain of items: the first follows a position updater, and each later item repeats that
 * path after a delay. Initialize must run before Update or Draw. It allocates the items through
 * AllocateItem, gives item i a delay of period*i/count, fills a ring buffer of positions sampled
 * every 20 ms, and pre-runs the updater for one period so the trail is already laid out. Update
 * advances the updater, records samples at the same rate, and places each item at the sample
 * matching its delay.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public abstract class IChaser : Drawable
    {
        protected struct ChaserInfo
        {
            public Movable CurrentMovable;

            public int Delay;
        }

        /// <summary>
        /// Milliseconds between trail samples; delays are read in whole samples, so they are
        /// rounded down to multiples of this value.
        /// </summary>
        private static int ms_sampleTime = 20;

        protected ChaserInfo[] m_chaserInfoArray;

        private IPositionUpdater m_positionUpdater;

        private int m_period;

        private int m_count;

        private ITextureUpdater m_textureUpdater;

        private Vector2[] m_trail;

        private int m_trailHead;

        private int m_sampleClock;

        protected IChaser(ContentManager a_contentManager, IPositionUpdater a_positionUpdater, int a_period, int a_count, ITextureUpdater a_textureUpdater)
            : base(a_contentManager, (string)null)
        {
            m_positionUpdater = a_positionUpdater;
            // A negative period becomes 0, which puts every item at the head; a count below 1
            // becomes 1, so item 0 always exists.
            m_period = Math.Max(0, a_period);
            m_count = Math.Max(1, a_count);
            m_textureUpdater = a_textureUpdater;
        }

        public abstract Movable AllocateItem();

        public void Initialize()
        {
            m_chaserInfoArray = new ChaserInfo[m_count];
            for (int i = 0; i < m_count; i++)
            {
                m_chaserInfoArray[i].CurrentMovable = AllocateItem();
                m_chaserInfoArray[i].CurrentMovable.Visible = false;
                // Example: period 200 and count 4 give delays 0, 50, 100 and 150; the long cast
                // keeps period*i from overflowing.
                m_chaserInfoArray[i].Delay = (int)((long)m_period * i / m_count);
                if (m_textureUpdater != null)
                {
                    m_chaserInfoArray[i].CurrentMovable.TextureUpdater = m_textureUpdater;
                }
            }
            // One slot per sample over the period plus two; period 200 gives 12 slots.
            m_trail = new Vector2[m_period / ms_sampleTime + 2];
            Vector2 start = m_positionUpdater.GetPosition();
            for (int i = 0; i < m_trail.Length; i++)
            {
                // Filling with the start position keeps unwritten slots from placing items at the
                // origin.
                m_trail[i] = start;
            }
            TimeSpan step = TimeSpan.FromMilliseconds(ms_sampleTime);
            TimeSpan total = TimeSpan.Zero;
            // Runs the updater through one period in 20 ms steps with made-up game times, so items
            // start spread along the path instead of stacked.
            for (int elapsed = 0; elapsed < m_period; elapsed += ms_sampleTime)
            {
                total += step;
                m_positionUpdater.Update(new GameTime(total, step));
                PushTrail(m_positionUpdater.GetPosition());
            }
            PlaceItems();
        }

        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            m_positionUpdater.Update(gameTime);
            // Leftover milliseconds carry into the next frame, so a 33 ms frame pushes one sample
            // and keeps 13.
            m_sampleClock += (int)gameTime.ElapsedGameTime.TotalMilliseconds;
            while (m_sampleClock >= ms_sampleTime)
            {
                m_sampleClock -= ms_sampleTime;
                PushTrail(m_positionUpdater.GetPosition());
            }
            PlaceItems();
            for (int i = 0; i < m_chaserInfoArray.Length; i++)
            {
                // Items take the chaser's visibility each frame.
                m_chaserInfoArray[i].CurrentMovable.Visible = Visible;
                m_chaserInfoArray[i].CurrentMovable.Update(gameTime);
            }
            return true;
        }

        public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            for (int i = 0; i < m_chaserInfoArray.Length; i++)
            {
                m_chaserInfoArray[i].CurrentMovable.Draw(spriteBatch, a_displayWindow);
            }
        }

        private void PushTrail(Vector2 a_position)
        {
            // Advances first and then writes, so m_trailHead always indexes the newest sample.
            m_trailHead = (m_trailHead + 1) % m_trail.Length;
            m_trail[m_trailHead] = a_position;
        }

        private void PlaceItems()
        {
            // Item 0 uses the live position, not the latest sample, so it has no sampling lag.
            m_chaserInfoArray[0].CurrentMovable.LocalPosition = m_positionUpdater.GetPosition();
            for (int i = 1; i < m_chaserInfoArray.Length; i++)
            {
                // Example: a delay of 150 with 20 ms samples is 7 samples back, capped at the
                // buffer length minus one.
                int samplesBack = Math.Min(m_chaserInfoArray[i].Delay / ms_sampleTime, m_trail.Length - 1);
                // Adding the length before the modulo keeps the index non-negative when the head
                // is near the start of the buffer.
                int index = (m_trailHead - samplesBack + m_trail.Length) % m_trail.Length;
                m_chaserInfoArray[i].CurrentMovable.LocalPosition = m_trail[index];
            }
        }
    }
}
