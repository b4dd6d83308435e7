/*
 * Loads one SoundEffect per named entry and plays it by index, throttling repeats. A sound is
 * ignored if it last played less than its own delay, in milliseconds, ago.
 */
using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Base
{
    public class SoundEffectsManager
    {
        public enum SoundsCodes
        {
            Buy = 45,
            SimpleClick = 58,
            SpendGold = 61,
            SellOrPick = 65,
            CannotSpendGold = 68
        }

        private SoundEffect[] m_sounds;
        private int[] m_delays;
        private long[] m_lastPlayedTicks;

        public SoundEffectsManager(ContentManager a_content, DelaySoundName[] a_soundNames)
        {
            m_sounds = new SoundEffect[a_soundNames.Length];
            m_delays = new int[a_soundNames.Length];
            m_lastPlayedTicks = new long[a_soundNames.Length];
            for (int i = 0; i < a_soundNames.Length; i++)
            {
                m_sounds[i] = a_content.Load<SoundEffect>(a_soundNames[i].Name);
                m_delays[i] = a_soundNames[i].Delay;
                // long.MinValue marks a sound that has never played, so its first Play always goes
                // through.
                m_lastPlayedTicks[i] = long.MinValue;
            }
        }

        public void Play(int a_index)
        {
            long now = DateTime.UtcNow.Ticks;
            // Example with a delay of 200: plays at 0 ms and at 250 ms, but a call at 150 ms is
            // dropped without updating the timestamp.
            if (m_lastPlayedTicks[a_index] != long.MinValue &&
                now - m_lastPlayedTicks[a_index] < m_delays[a_index] * TimeSpan.TicksPerMillisecond)
            {
                return;
            }
            m_lastPlayedTicks[a_index] = now;
            m_sounds[a_index].Play();
        }
    }
}
