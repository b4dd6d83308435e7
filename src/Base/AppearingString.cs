/*
 * Reveals text one character at a time: each update adds the frame's elapsed seconds, and
 * ResultString becomes the first characters of the text, one more per a_secondsPerCharacter.
 */
using Microsoft.Xna.Framework;

namespace Base
{
    public class AppearingString
    {
        private string m_text;
        private float m_secondsPerCharacter;
        private float m_elapsedSeconds;
        private string m_resultString = string.Empty;

        public AppearingString(string a_text, float a_secondsPerCharacter)
        {
            m_text = a_text;
            m_secondsPerCharacter = a_secondsPerCharacter;
        }

        public string ResultString
        {
            get { return m_resultString; }
        }

        public void update(GameTime a_gameTime)
        {
            // Stops accumulating time once the whole text is shown.
            if (m_resultString.Length == m_text.Length)
            {
                return;
            }
            m_elapsedSeconds += (float)a_gameTime.ElapsedGameTime.TotalSeconds;
            // For example, 0.05 s per character after 0.23 s gives 4 characters. A zero or
            // negative speed shows the whole text at once.
            int count = m_secondsPerCharacter > 0 ? (int)(m_elapsedSeconds / m_secondsPerCharacter) : m_text.Length;
            if (count > m_text.Length)
            {
                count = m_text.Length;
            }
            // Rebuilds the substring only when the count changes.
            if (count != m_resultString.Length)
            {
                m_resultString = m_text.Substring(0, count);
            }
        }
    }
}
