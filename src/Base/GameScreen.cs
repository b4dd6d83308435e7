/*
 * A base class for screens run by a ScreenManager. Each Update moves TransitionPosition between 1
 * (fully off) and 0 (fully on) over TransitionOnTime or TransitionOffTime, then sets ScreenState
 * from the result. ExitScreen either removes the screen at once or starts the off transition,
 * after which Update removes it. Content is a ContentTracker for each screen, created on first use
 * and kept separate from the game's own manager.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Base
{
    public abstract class GameScreen
    {
        private bool m_isPopup;
        private TimeSpan m_transitionOnTime = TimeSpan.Zero;
        private TimeSpan m_transitionOffTime = TimeSpan.Zero;
        /// <summary>
        /// Starts at 1, so a new screen fades in from fully transitioned off.
        /// </summary>
        private float m_transitionPosition = 1f;
        private ScreenState m_screenState = ScreenState.TransitionOn;
        private bool m_isExiting;
        private bool m_otherScreenHasFocus;
        private ScreenManager m_screenManager;
        private PlayerIndex? m_controllingPlayer;
        private ContentManager m_content;

        public bool IsPopup
        {
            get { return m_isPopup; }
            protected set { m_isPopup = value; }
        }

        public TimeSpan TransitionOnTime
        {
            get { return m_transitionOnTime; }
            protected set { m_transitionOnTime = value; }
        }

        public TimeSpan TransitionOffTime
        {
            get { return m_transitionOffTime; }
            protected set { m_transitionOffTime = value; }
        }

        public float TransitionPosition
        {
            get { return m_transitionPosition; }
            protected set { m_transitionPosition = value; }
        }

        /// <summary>
        /// Gives 0 at position 1 and 255 at position 0; at 0.5, it gives 127.
        /// </summary>
        public byte TransitionAlpha
        {
            get { return (byte)(255 - m_transitionPosition * 255); }
        }

        public ScreenState ScreenState
        {
            get { return m_screenState; }
            protected set { m_screenState = value; }
        }

        public bool IsExiting
        {
            get { return m_isExiting; }
            protected internal set { m_isExiting = value; }
        }

        /// <summary>
        /// False while another screen has focus, or while this one is leaving or hidden.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !m_otherScreenHasFocus &&
                       (m_screenState == ScreenState.TransitionOn || m_screenState == ScreenState.Active);
            }
        }

        public ScreenManager ScreenManager
        {
            get { return m_screenManager; }
            internal set { m_screenManager = value; }
        }

        public PlayerIndex? ControllingPlayer
        {
            get { return m_controllingPlayer; }
            internal set { m_controllingPlayer = value; }
        }

        public ContentManager Content
        {
            get
            {
                if (m_content == null)
                {
                    // Shares the game's services and root directory. ScreenManager must be set
                    // before the first access.
                    m_content = new ContentTracker(m_screenManager.Game.Services, m_screenManager.Game.Content.RootDirectory);
                }
                return m_content;
            }
            protected set { m_content = value; }
        }

        public virtual void LoadContent()
        {
        }

        public virtual void UnloadContent()
        {
        }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            m_otherScreenHasFocus = otherScreenHasFocus;

            // An exiting screen keeps fading out and is removed in the frame its position reaches
            // 1.
            if (m_isExiting)
            {
                m_screenState = ScreenState.TransitionOff;
                if (!UpdateTransition(gameTime, m_transitionOffTime, 1))
                {
                    m_screenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                // A covered screen fades out but stays in the manager, and becomes Hidden once it
                // is fully off.
                if (UpdateTransition(gameTime, m_transitionOffTime, 1))
                {
                    m_screenState = ScreenState.TransitionOff;
                }
                else
                {
                    m_screenState = ScreenState.Hidden;
                }
            }
            else
            {
                if (UpdateTransition(gameTime, m_transitionOnTime, -1))
                {
                    m_screenState = ScreenState.TransitionOn;
                }
                else
                {
                    m_screenState = ScreenState.Active;
                }
            }
        }

        private bool UpdateTransition(GameTime a_gameTime, TimeSpan a_time, int a_direction)
        {
            float transitionDelta;
            if (a_time == TimeSpan.Zero)
            {
                transitionDelta = 1f;
            }
            else
            {
                // The fraction of the transition done this frame: 16 ms of a 200 ms transition
                // moves the position by 0.08, so a full fade takes about 13 frames. A zero time
                // jumps the whole way in one frame.
                transitionDelta = (float)(a_gameTime.ElapsedGameTime.TotalMilliseconds / a_time.TotalMilliseconds);
            }

            m_transitionPosition += transitionDelta * a_direction;

            // Returns false once the end is reached, with the position clamped into 0..1. True
            // means the transition is still running.
            if ((a_direction < 0 && m_transitionPosition <= 0) || (a_direction > 0 && m_transitionPosition >= 1))
            {
                m_transitionPosition = MathHelper.Clamp(m_transitionPosition, 0, 1);
                return false;
            }
            return true;
        }

        public virtual void HandleInput(InputState input)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        public void ExitScreen()
        {
            // With no off transition there is nothing to fade, so the screen is removed
            // immediately.
            if (m_transitionOffTime == TimeSpan.Zero)
            {
                m_screenManager.RemoveScreen(this);
            }
            else
            {
                m_isExiting = true;
            }
        }
    }
}
