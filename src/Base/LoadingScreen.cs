/*
 * Shows a transition screen while screens are replaced: LoadScreens tells every current screen to
 * exit and adds this one, Draw notices once it is active and alone, and the following Update
 * removes it, adds the requested screens and resets the game clock. The message is drawn only for
 * slow loads, centered on the reference resolution or at a given position, and Present can redraw
 * it at once with a sub-message while the caller is busy.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class LoadingScreen : GameScreen
    {
        private bool m_loadingIsSlow;
        private bool m_otherScreensAreGone;
        private GameScreen[] m_screensToLoad;
        private string m_message;
        private string m_subMessage = string.Empty;
        private string m_fontName;
        private SpriteFont m_font;
        private Vector2 m_messagePosition;
        private bool m_centered;

        private LoadingScreen(bool a_loadingIsSlow, string a_message, Vector2 a_messagePosition, bool a_centered, string a_fontName, GameScreen[] a_screensToLoad)
        {
            m_loadingIsSlow = a_loadingIsSlow;
            m_message = a_message;
            m_messagePosition = a_messagePosition;
            m_centered = a_centered;
            m_fontName = a_fontName;
            m_screensToLoad = a_screensToLoad;
            // Only an on-transition is set, so the message fades in over half a second.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }

        public static LoadingScreen Load(ScreenManager screenManager, bool loadingIsSlow, PlayerIndex? controllingPlayer, string message, string fontName, params GameScreen[] screensToLoad)
        {
            return LoadScreens(screenManager, loadingIsSlow, controllingPlayer, message, Vector2.Zero, true, fontName, screensToLoad);
        }

        public static LoadingScreen Load(ScreenManager screenManager, bool loadingIsSlow, PlayerIndex? controllingPlayer, string message, string cacheContentFolder, Vector2 messagePosition, string fontName, params GameScreen[] screensToLoad)
        {
            // This overload places the message at messagePosition instead of centering it.
            return LoadScreens(screenManager, loadingIsSlow, controllingPlayer, message, messagePosition, false, fontName, screensToLoad);
        }

        private static LoadingScreen LoadScreens(ScreenManager a_screenManager, bool a_loadingIsSlow, PlayerIndex? a_controllingPlayer, string a_message, Vector2 a_messagePosition, bool a_centered, string a_fontName, GameScreen[] a_screensToLoad)
        {
            // Every current screen is asked to exit before the loading screen is added, so the
            // loading screen ends up alone once they leave.
            foreach (GameScreen screen in a_screenManager.GetScreens())
            {
                screen.ExitScreen();
            }

            LoadingScreen loadingScreen = new LoadingScreen(a_loadingIsSlow, a_message, a_messagePosition, a_centered, a_fontName, a_screensToLoad);
            a_screenManager.AddScreen(loadingScreen, a_controllingPlayer);
            return loadingScreen;
        }

        public override void LoadContent()
        {
            // Without a font name no font is loaded and DrawMessage draws nothing.
            if (!string.IsNullOrEmpty(m_fontName))
            {
                m_font = Content.Load<SpriteFont>(m_fontName);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The flag is set in Draw, so the heavy work happens on the Update after a frame with
            // the message has already been drawn.
            if (m_otherScreensAreGone)
            {
                ScreenManager.RemoveScreen(this);

                // Null entries in the list are skipped.
                foreach (GameScreen screen in m_screensToLoad)
                {
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                // ResetElapsedTime keeps the game from treating the time spent loading as lag to
                // catch up on.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // A count of 1 means every screen asked to exit has left and only this one remains.
            if (ScreenState == ScreenState.Active && ScreenManager.GetScreens().Length == 1)
            {
                m_otherScreensAreGone = true;
            }

            if (m_loadingIsSlow)
            {
                DrawMessage(Color.White * (TransitionAlpha / 255f));
            }
        }

        /// <summary>
        /// Draws outside the normal draw cycle: clears to black, draws the message in full white
        /// and presents the back buffer at once, so progress shows even while the caller blocks the
        /// game loop.
        /// </summary>
        public void Present(string a_message, string a_subMessage)
        {
            m_message = a_message;
            m_subMessage = a_subMessage;

            GraphicsDevice graphicsDevice = ScreenManager.GraphicsDevice;
            graphicsDevice.Clear(Color.Black);
            DrawMessage(Color.White);
            graphicsDevice.Present();
        }

        private void DrawMessage(Color a_color)
        {
            if (m_font == null)
            {
                return;
            }
            string text = m_message + m_subMessage;
            Vector2 position = m_messagePosition;
            if (m_centered)
            {
                Vector2 textSize = m_font.MeasureString(text);
                // Centers the combined message and sub-message within SmartSpriteBatch's reference
                // width and height.
                position = (new Vector2(SmartSpriteBatch.ReferenceWidth, SmartSpriteBatch.ReferenceHeight) - textSize) / 2;
            }
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            spriteBatch.ScaledDrawString(m_font, text, position, a_color);
            spriteBatch.End();
        }
    }
}
