/*
 * Shows a popup message over a dimmed background with one or two text buttons side by side,
 * raising Accepted or Cancelled before exiting. NoCancelButton must be set before LoadContent,
 * because the entries are built there and the flag picks both the accept label and whether the
 * second entry exists.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class MessageMenuScreen : MenuScreen
    {
        private string m_message;
        private string m_fontName;
        private SpriteFont m_font;
        private Texture2D m_gradientTexture;
        private bool m_noCancelButton;

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public MessageMenuScreen(string message, string fontName)
            : base(new GridMenuLayouter(2, 240, 100, new Vector2(480f, 470f)))
        {
            m_message = message;
            m_fontName = fontName;
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public bool NoCancelButton
        {
            get { return m_noCancelButton; }
            set { m_noCancelButton = value; }
        }

        public override void LoadContent()
        {
            base.LoadContent();
            m_font = Content.Load<SpriteFont>(m_fontName);
            m_gradientTexture = Content.Load<Texture2D>("gradient");
            SpriteFont entryFont = Content.Load<SpriteFont>("TreasureHuntFONT_50");

            // The accept entry is always added first, so it is the one selected by default.
            MenuEntryText acceptEntry = new MenuEntryText(m_noCancelButton ? "确定" : "是", entryFont, 0);
            acceptEntry.Selected += OnAcceptSelected;
            MenuEntries.Add(acceptEntry);
            if (!m_noCancelButton)
            {
                MenuEntryText cancelEntry = new MenuEntryText("否", entryFont, 1);
                // Goes through MenuScreen's adapter to the OnCancel override below, so choosing
                // this entry fires Cancelled.
                cancelEntry.Selected += OnCancel;
                MenuEntries.Add(cancelEntry);
            }
        }

        private void OnAcceptSelected(object sender, PlayerIndexEventArgs e)
        {
            if (Accepted != null)
            {
                Accepted(this, e);
            }
            ExitScreen();
        }

        /// <summary>
        /// Also reached from the Escape, B and Back inputs, so Cancelled can fire even when
        /// NoCancelButton hides the cancel entry.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            if (Cancelled != null)
            {
                Cancelled(this, new PlayerIndexEventArgs(playerIndex));
            }
            ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            // Dims the screens beneath to two thirds of the transition alpha, 170 when fully shown
            // at 255.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Vector2 textSize = m_font.MeasureString(m_message);
            // The message is centered horizontally with its bottom edge at y 360.
            Vector2 textPosition = new Vector2((SmartSpriteBatch.ReferenceWidth - textSize.X) / 2, 360f - textSize.Y);
            // The panel reaches 32 pixels beyond each side and 16 above the text, and its bottom
            // always lands near y 544, below the buttons at y 470.
            Rectangle panel = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16, (int)textSize.X + 64, (int)textSize.Y + 200);
            Color color = Color.White * (TransitionAlpha / 255f);

            spriteBatch.Begin();
            spriteBatch.ScaledDraw(m_gradientTexture, panel, color);
            spriteBatch.ScaledDrawString(m_font, m_message, textPosition, color);
            spriteBatch.End();

            // Base drawing comes last so the buttons appear on top of the panel.
            base.Draw(gameTime);
        }
    }
}
