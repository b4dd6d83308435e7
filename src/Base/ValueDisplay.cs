/*
 * Shows short-lived floating numbers stacked above a point. Add queues a value, UpdateTime ages
 * the entries and drops expired ones, and Draw renders each entry rising and fading with age.
 * Entries are kept oldest first in the parallel arrays m_values and m_ages, with m_count of them
 * in use; all times are in milliseconds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class ValueDisplay
    {
        private int[] m_values;

        private float[] m_ages;

        private int m_count;

        private int m_lineOffset;

        private float m_duration;

        private float m_riseDistance;

        private float m_mergeTime;

        private float m_scale;

        public ValueDisplay(int a_capacity, int a_lineOffset, float a_duration, float a_riseDistance, float a_mergeTime, float a_scale)
        {
            m_values = new int[a_capacity];
            m_ages = new float[a_capacity];
            m_lineOffset = a_lineOffset;
            m_duration = a_duration;
            m_riseDistance = a_riseDistance;
            m_mergeTime = a_mergeTime;
            m_scale = a_scale;
        }

        public void Add(int a_value)
        {
            if (m_values.Length == 0)
            {
                return;
            }
            // A value that arrives within m_mergeTime of the newest entry joins it and restarts
            // its age. For example, +5 then +3 arriving 10 ms apart, with a merge time of 100,
            // show as +8.
            if (m_count > 0 && m_ages[m_count - 1] < m_mergeTime)
            {
                m_values[m_count - 1] += a_value;
                m_ages[m_count - 1] = 0f;
                return;
            }
            // When the arrays are full, the oldest entry is dropped by shifting the rest down one
            // slot.
            if (m_count == m_values.Length)
            {
                for (int i = 1; i < m_count; i++)
                {
                    m_values[i - 1] = m_values[i];
                    m_ages[i - 1] = m_ages[i];
                }
                m_count--;
            }
            m_values[m_count] = a_value;
            m_ages[m_count] = 0f;
            m_count++;
        }

        public void UpdateTime(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            int kept = 0;
            for (int i = 0; i < m_count; i++)
            {
                // Compacts in place and keeps the order; entries whose age reaches m_duration are
                // removed.
                float age = m_ages[i] + elapsed;
                if (age < m_duration)
                {
                    m_values[kept] = m_values[i];
                    m_ages[kept] = age;
                    kept++;
                }
            }
            m_count = kept;
        }

        public void Draw(DisplayWindow a_displayWindow, SpriteBatch a_spriteBatch, SpriteFont a_font, Color a_color, Point a_center, string a_suffix)
        {
            for (int i = 0; i < m_count; i++)
            {
                // progress runs from 0 to just under 1 and drives both the rise and the fade.
                float progress = m_ages[i] / m_duration;
                // Zero and negative values get no plus sign; negatives keep their own minus.
                string text = (m_values[i] > 0 ? "+" : string.Empty) + m_values[i] + a_suffix;
                Vector2 size = a_font.MeasureString(text) * m_scale;
                int line = m_lineOffset + m_count - 1 - i;
                Rectangle world = new Rectangle(
                    (int)(a_center.X - size.X * 0.5f),
                    (int)(a_center.Y - size.Y * (line + 1) - m_riseDistance * progress),
                    (int)size.X,
                    (int)size.Y);
                Rectangle screen;
                if (a_displayWindow.TransformSpriteRectangle(world, out screen, false))
                {
                    // Multiplying the color by (1 - progress) fades the text linearly toward
                    // transparent.
                    a_spriteBatch.DrawString(a_font, text, new Vector2(screen.X, screen.Y), a_color * (1f - progress), 0f, Vector2.Zero, m_scale, SpriteEffects.None, 0f);
                }
            }
        }
    }
}
