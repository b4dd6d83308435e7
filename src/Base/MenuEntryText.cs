/*
 * Draws a menu entry as one line of text, yellow and gently pulsing when selected, white
 * otherwise, fading with the screen transition.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class MenuEntryText : MenuEntryBase
    {
        private string m_text;
        private SpriteFont m_font;
        private int m_entryId;

        public MenuEntryText(string text, SpriteFont font, int entryId)
        {
            m_text = text;
            m_font = font;
            m_entryId = entryId;
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public override void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            Color color = isSelected ? Color.Yellow : Color.White;
            float scale = 1f;
            if (isSelected)
            {
                double time = gameTime.TotalGameTime.TotalSeconds;
                float pulsate = (float)Math.Sin(time * 6) + 1;
                // The pulse is weighted by SelectionFade, so newly selected text grows smoothly
                // toward a scale of 1.1.
                scale += pulsate * 0.05f * SelectionFade;
            }
            color *= screen.TransitionAlpha / 255f;

            // An origin at half the line spacing centers the text vertically on Position while its
            // left edge stays at Position.X.
            Vector2 origin = new Vector2(0, m_font.LineSpacing / 2);
            screen.ScreenManager.SpriteBatch.ScaledDrawString(m_font, m_text, Position, color, 0f, origin, scale, SpriteEffects.None, 0f);
        }
    }
}
