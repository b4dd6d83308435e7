/*
 * Game component that owns a stack of GameScreen objects, with the last one added on top.
 * Initialize creates the input state. LoadContent creates the shared sprite batch, the font and a
 * 1x1 white texture, then loads every screen added so far; screens added after initialization load
 * at once. Each Update polls input once and walks the screens from top to bottom, telling each one
 * whether a screen above has focus or covers it. Draw paints the non-hidden screens from bottom to
 * top, then optional debug text.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class ScreenManager : DrawableGameComponent
    {
        /// <summary>
        /// Static switches shared by every manager; when either is set, Draw overlays debug text.
        /// </summary>
        public static bool ms_drawDebug;
        public static bool ms_drawNetworkDebugInfos;

        /// <summary>
        /// Screen stack: index 0 is the bottom, and the last element is the top, which is updated
        /// first.
        /// </summary>
        protected List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Working copy rebuilt each Update, so screens can add or remove screens while the loop
        /// runs; RemoveScreen also drops entries here so a removed screen is not updated later in
        /// the same frame.
        /// </summary>
        private List<GameScreen> m_screensToUpdate = new List<GameScreen>();
        private InputState m_input;
        private SmartSpriteBatch m_spriteBatch;
        private SpriteFont m_font;
        private Texture2D m_blankTexture;
        private bool m_isInitialized;
        private StringBuilder m_debugText = new StringBuilder();

        public ScreenManager(Game game)
            : base(game)
        {
        }

        public SmartSpriteBatch SpriteBatch
        {
            get { return m_spriteBatch; }
        }

        public SpriteFont Font
        {
            get { return m_font; }
        }

        public ContentManager Content
        {
            get { return Game.Content; }
        }

        /// <summary>
        /// Override point for subclasses to supply their own InputState type; called once from
        /// Initialize.
        /// </summary>
        public virtual InputState CreateInputState()
        {
            return new InputState();
        }

        /// <summary>
        /// Override point; the base manager always permits creating a network session.
        /// </summary>
        public virtual bool NetworkSessionCreationIsAllowed()
        {
            return true;
        }

        public override void Initialize()
        {
            m_input = CreateInputState();
            // base.Initialize runs LoadContent, so the input state must exist first and
            // m_isInitialized is set only afterwards; screens added before this point are loaded
            // by LoadContent's loop instead of by AddScreen.
            base.Initialize();
            m_isInitialized = true;
        }

        protected override void LoadContent()
        {
            m_spriteBatch = new SmartSpriteBatch(GraphicsDevice);
            m_font = Game.Content.Load<SpriteFont>("TreasureHuntFONT_33");
            // One white pixel, which FadeBackBufferToBlack stretches and tints to fill the
            // viewport.
            m_blankTexture = new Texture2D(GraphicsDevice, 1, 1);
            m_blankTexture.SetData(new Color[] { Color.White });

            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Input is polled once per frame before any screen updates, so every screen sees the
            // same state.
            m_input.Update();

            m_screensToUpdate.Clear();
            m_screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            while (m_screensToUpdate.Count > 0)
            {
                // Popping from the end processes the topmost screen first.
                GameScreen screen = m_screensToUpdate[m_screensToUpdate.Count - 1];
                m_screensToUpdate.RemoveAt(m_screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Screens that are transitioning off or hidden neither take input nor cover the
                // screens below them.
                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(m_input);
                        // Only the first qualifying screen from the top gets input; every screen
                        // below sees otherScreenHasFocus as true.
                        otherScreenHasFocus = true;
                    }

                    // A popup leaves coveredByOtherScreen false, so the screens beneath it still
                    // behave as uncovered.
                    if (!screen.IsPopup)
                    {
                        coveredByOtherScreen = true;
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Iterates over a copy, so a screen's Draw can add or remove screens; bottom-to-top
            // order paints the top screen last.
            foreach (GameScreen screen in screens.ToArray())
            {
                if (screen.ScreenState == ScreenState.Hidden)
                {
                    continue;
                }
                screen.Draw(gameTime);
            }

            if (ms_drawDebug || ms_drawNetworkDebugInfos)
            {
                DrawDebugInfos(gameTime);
            }
        }

        private void DrawDebugInfos(GameTime a_gameTime)
        {
            m_debugText.Length = 0;
            if (ms_drawDebug)
            {
                double seconds = a_gameTime.ElapsedGameTime.TotalSeconds;
                // FPS is the reciprocal of this frame's elapsed time. For example, 0.0167 s gives
                // 59, and a zero elapsed time prints 0 instead of dividing by zero.
                m_debugText.Append("FPS: ").Append(seconds > 0 ? (int)(1.0 / seconds) : 0).Append('\n');
                foreach (GameScreen screen in screens)
                {
                    m_debugText.Append(screen.GetType().Name).Append(' ').Append(screen.ScreenState).Append('\n');
                }
            }
            if (ms_drawNetworkDebugInfos)
            {
                m_debugText.Append("Trial: ").Append(GameStateManagementGame.IsTrialMode()).Append('\n');
                m_debugText.Append("Exceptions: ").Append(ExceptionHandler.GetExceptionInfos().Count).Append('\n');
            }
            m_spriteBatch.Begin();
            // Drawn at half scale near the top-left corner, in its own Begin/End pair after all
            // screens.
            m_spriteBatch.DrawString(m_font, m_debugText, new Vector2(10f, 10f), Color.Yellow, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
            m_spriteBatch.End();
        }

        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            // Resets IsExiting, so a screen object that is added again starts out not exiting.
            screen.IsExiting = false;

            // Before initialization, LoadContent loads this screen along with the rest.
            if (m_isInitialized)
            {
                screen.LoadContent();
            }

            screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            // Before initialization no content has been loaded, so nothing is unloaded.
            if (m_isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            m_screensToUpdate.Remove(screen);
        }

        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Returns -1 when there are no screens.
        /// </summary>
        public int GetLastScreensIndex()
        {
            return screens.Count - 1;
        }

        /// <summary>
        /// alpha runs from 0 to 255: 0 leaves the frame unchanged, and 255 paints it fully black.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;
            m_spriteBatch.Begin();
            m_spriteBatch.Draw(m_blankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), new Color(0, 0, 0, alpha));
            m_spriteBatch.End();
        }
    }
}
