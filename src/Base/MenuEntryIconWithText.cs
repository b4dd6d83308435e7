/*
 * Extends the icon entry with a text label drawn at a fixed offset from the entry position,
 * optionally only while selected, in a selected or normal color at a set font scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class MenuEntryIconWithText : MenuEntryIcon
    {
        private string m_text;
        private SpriteFont m_font;
        private Vector2 m_textOffset;
        private bool m_textOnlyIfSelected;
        private float m_fontScale = 1f;
        /// <summary>
        /// No property sets this, so unselected text is always white.
        /// </summary>
        private Color m_textColor = Color.White;
        private Color m_selectedColor = Color.Yellow;

        public MenuEntryIconWithText(Texture2D icon, Texture2D halo, string text, SpriteFont font, Vector2 textOffset)
            : base(icon, halo)
        {
            m_text = text;
            m_font = font;
            m_textOffset = textOffset;
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public bool TextOnlyIfSelected
        {
            get { return m_textOnlyIfSelected; }
            set { m_textOnlyIfSelected = value; }
        }

        public float FontScale
        {
            get { return m_fontScale; }
            set { m_fontScale = value; }
        }

        public Color SelectedColor
        {
            get { return m_selectedColor; }
            set { m_selectedColor = value; }
        }

        public override void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // The icon and halo are drawn first, so the text lies on top of them.
            base.Draw(screen, isSelected, gameTime);

            // Null or empty text, or an unselected entry when TextOnlyIfSelected is set, leaves
            // only the icon.
            if (string.IsNullOrEmpty(m_text) || (m_textOnlyIfSelected && !isSelected))
            {
                return;
            }
            // Both colors fade with the screen transition alpha.
            Color color = (isSelected ? m_selectedColor : m_textColor) * (screen.TransitionAlpha / 255f);
            screen.ScreenManager.SpriteBatch.ScaledDrawString(m_font, m_text, Position + m_textOffset, color, 0f, Vector2.Zero, m_fontScale, SpriteEffects.None, 0f);
        }
    }
}
