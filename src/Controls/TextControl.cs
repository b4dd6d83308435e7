/*
 * Draws one string in a sprite font at the context's draw offset, scaled by FontScale and tinted
 * by Color. Setting the text, font or scale calls InvalidateAutoSize, since each of them changes
 * what ComputeSize returns. With no font the control measures as zero and draws no text, though
 * the base Draw still runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Controls
{
    public class TextControl : Control
    {
        private string m_text = string.Empty;
        private SpriteFont m_font;
        private float m_fontScale = 1f;

        public Color Color = Color.White;

        public TextControl()
        {
        }

        public TextControl(string a_text, SpriteFont a_font, Color a_color, Vector2 a_position, float a_fontScale)
        {
            Text = a_text;
            Font = a_font;
            Color = a_color;
            Position = a_position;
            FontScale = a_fontScale;
        }

        public string Text
        {
            get { return m_text; }
            set
            {
                // A null text is stored as empty, so MeasureString and ScaledDrawString never
                // receive null.
                m_text = value ?? string.Empty;
                InvalidateAutoSize();
            }
        }

        public SpriteFont Font
        {
            get { return m_font; }
            set
            {
                m_font = value;
                InvalidateAutoSize();
            }
        }

        public float FontScale
        {
            get { return m_fontScale; }
            set
            {
                m_fontScale = value;
                InvalidateAutoSize();
            }
        }

        public override Vector2 ComputeSize()
        {
            if (m_font == null)
            {
                return Vector2.Zero;
            }
            // The size is the unscaled string extent times the scale, e.g. a 40 by 16 measurement
            // at scale 1.5 gives 60 by 24.
            return m_font.MeasureString(m_text) * m_fontScale;
        }

        public override void Draw(DrawContext a_context)
        {
            if (m_font != null)
            {
                a_context.SpriteBatch.ScaledDrawString(m_font, m_text, a_context.DrawOffset, Color, 0f, Vector2.Zero, m_fontScale, SpriteEffects.None, 0f);
            }
            base.Draw(a_context);
        }
    }
}
