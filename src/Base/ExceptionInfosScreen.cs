/*
 * A popup that lists the stored exception lines, one per entry, over a darkened view of the
 * screens beneath, and closes on menu select or cancel.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class ExceptionInfosScreen : GameScreen
    {
        private float m_textScale;

        public ExceptionInfosScreen(float a_textScale)
        {
            m_textScale = a_textScale;
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex) || input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Dims the screen to at most two thirds: a fully transitioned-on screen has alpha 255,
            // which gives 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            SpriteFont font = ScreenManager.Font;
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // The text fades in and out with the transition, and alpha 255 gives full white.
            Color color = Color.White * (TransitionAlpha / 255f);
            Vector2 position = new Vector2(40f, 40f);
            IList<string> infos = ExceptionHandler.GetExceptionInfos();

            spriteBatch.Begin();
            // A single dash marks an empty log.
            if (infos.Count == 0)
            {
                spriteBatch.ScaledDrawString(font, "-", position, color, 0f, Vector2.Zero, m_textScale, SpriteEffects.None, 0f);
            }
            for (int i = 0; i < infos.Count; i++)
            {
                spriteBatch.ScaledDrawString(font, infos[i], position, color, 0f, Vector2.Zero, m_textScale, SpriteEffects.None, 0f);
                // Moves down by one scaled line height per entry.
                position.Y += font.LineSpacing * m_textScale;
            }
            spriteBatch.End();
        }
    }
}
