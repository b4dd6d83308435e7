/*
 * Draws a menu entry as an icon centered on its entry area, with an optional halo behind it that
 * fades in with selection and an optional pulse that scales both.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class MenuEntryIcon : MenuEntryBase
    {
        private Texture2D m_icon;
        private Texture2D m_halo;
        /// <summary>
        /// Chooses between SmartSpriteBatch's ScaledDraw and plain Draw; scaled by default.
        /// </summary>
        private bool m_isScaledDrawing = true;
        private bool m_isPulsing;

        public MenuEntryIcon(Texture2D icon, Texture2D halo)
        {
            m_icon = icon;
            m_halo = halo;
        }

        public bool IsScaledDrawing
        {
            get { return m_isScaledDrawing; }
            set { m_isScaledDrawing = value; }
        }

        public bool IsPulsing
        {
            get { return m_isPulsing; }
            set { m_isPulsing = value; }
        }

        public override void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = screen.ScreenManager.SpriteBatch;
            Color color = Color.White * (screen.TransitionAlpha / 255f);
            float scale = 1f;
            if (m_isPulsing)
            {
                // A sine at 6 rad/s shifted to 0..2 and multiplied by 0.05 swings the scale
                // between 1.0 and 1.1.
                scale += ((float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 6) + 1) * 0.05f;
            }

            // The halo is drawn first so the icon covers it, and its alpha follows SelectionFade
            // instead of switching on at once.
            if (isSelected && m_halo != null)
            {
                DrawCentered(spriteBatch, m_halo, color * SelectionFade, scale);
            }
            DrawCentered(spriteBatch, m_icon, color, scale);
        }

        private void DrawCentered(SmartSpriteBatch a_spriteBatch, Texture2D a_texture, Color a_color, float a_scale)
        {
            // The center always comes from the icon's size, so a halo of any size is centered on
            // the icon, not on its own top-left corner.
            Vector2 iconCenter = Position + new Vector2(m_icon.Width, m_icon.Height) * 0.5f;
            Vector2 origin = new Vector2(a_texture.Width, a_texture.Height) * 0.5f;
            if (m_isScaledDrawing)
            {
                a_spriteBatch.ScaledDraw(a_texture, iconCenter, null, a_color, 0f, origin, a_scale, SpriteEffects.None, 0f);
            }
            else
            {
                a_spriteBatch.Draw(a_texture, iconCenter, null, a_color, 0f, origin, a_scale, SpriteEffects.None, 0f);
            }
        }
    }
}
