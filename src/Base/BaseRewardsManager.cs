/*
 * Rewards are stored by index in ms_rewardsArray, which RegisterReward fills and ProcessReward
 * reads. Initialize adds a drawable component to the game, so Update and Draw run every frame
 * without the screens calling them. Granted rewards wait in a first-in, first-out queue, and only
 * one banner is shown at a time. DrawInRewardScreen is a separate path that lists all rewards on a
 * rewards screen.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    // Holds the rewards of the game. A reward granted through ProcessReward is announced by a banner
    // (m_msgBackground with the reward's message) drawn over every screen for a few seconds.
    public class BaseRewardsManager
    {
        /// <summary>
        /// Sets how long a banner lasts, and how long its fade-in and fade-out take at each end.
        /// </summary>
        private static readonly double MessageDurationMs = 3000.0;
        private static readonly double MessageFadeMs = 300.0;

        /// <summary>
        /// Starts empty, and RegisterReward only writes into existing slots, so an index past the
        /// array's length throws. A subclass has to assign an array sized for all rewards first.
        /// </summary>
        public BaseRewardItem[] ms_rewardsArray = new BaseRewardItem[0];
        protected Texture2D m_msgBackground;
        protected float m_fontScale = 1f;

        private ScreenManager m_screenManager;
        private readonly Queue<BaseRewardItem> m_pendingMessages = new Queue<BaseRewardItem>();
        private BaseRewardItem m_shownItem;
        private double m_shownTimeMs;

        public virtual void Initialize(ScreenManager a_screenManager, ContentManager a_content)
        {
            m_screenManager = a_screenManager;
            // The component is what drives Update and Draw. Draw also needs m_screenManager, which
            // is set only here.
            a_screenManager.Game.Components.Add(new MessageComponent(a_screenManager.Game, this));
        }

        public void RegisterReward(int a_index, BaseRewardItem a_item)
        {
            ms_rewardsArray[a_index] = a_item;
        }

        // Grants the reward a_index; true when it was not earned before (its banner is then queued).
        public bool ProcessReward(int a_index)
        {
            BaseRewardItem item = ms_rewardsArray[a_index];
            // When Grant returns false, the queue is left untouched, so a repeated grant adds no
            // banner.
            if (!item.Grant())
            {
                return false;
            }
            m_pendingMessages.Enqueue(item);
            return true;
        }

        public void Update(GameTime a_gameTime)
        {
            if (m_shownItem != null)
            {
                m_shownTimeMs += a_gameTime.ElapsedGameTime.TotalMilliseconds;
                // An expired banner is cleared first, so the next queued one can start in the same
                // frame.
                if (m_shownTimeMs >= MessageDurationMs)
                {
                    m_shownItem = null;
                }
            }
            if (m_shownItem == null && m_pendingMessages.Count > 0)
            {
                m_shownItem = m_pendingMessages.Dequeue();
                m_shownTimeMs = 0.0;
            }
        }

        public void Draw(GameTime a_gameTime)
        {
            if (m_shownItem == null)
            {
                return;
            }
            SpriteBatch spriteBatch = m_screenManager.SpriteBatch;
            SpriteFont font = m_screenManager.Font;
            Viewport viewport = m_screenManager.GraphicsDevice.Viewport;

            // Alpha ramps over the first and last 300 ms. At 150 ms, fade is 0.5. At 1500 ms, it
            // is clamped to 1. At 2900 ms, it is 100/300, about 0.33.
            double fade = System.Math.Min(m_shownTimeMs, MessageDurationMs - m_shownTimeMs) / MessageFadeMs;
            float alpha = MathHelper.Clamp((float)fade, 0f, 1f);

            Vector2 backgroundSize = (m_msgBackground != null) ? new Vector2(m_msgBackground.Width, m_msgBackground.Height) : Vector2.Zero;
            Vector2 textSize = font.MeasureString(m_shownItem.Header) * m_fontScale;
            // Each axis of the box takes the larger of the background and the scaled text. The box
            // is centred horizontally and placed 10% down the viewport, and the text is centred
            // inside it.
            Vector2 boxSize = Vector2.Max(backgroundSize, textSize);
            Vector2 boxPosition = new Vector2((viewport.Width - boxSize.X) * 0.5f, viewport.Height * 0.1f);

            spriteBatch.Begin();
            if (m_msgBackground != null)
            {
                // The background is stretched to the box size and faded with the same alpha as the
                // text.
                spriteBatch.Draw(m_msgBackground, new Rectangle((int)boxPosition.X, (int)boxPosition.Y, (int)boxSize.X, (int)boxSize.Y), Color.White * alpha);
            }
            spriteBatch.DrawString(font, m_shownItem.Header, boxPosition + (boxSize - textSize) * 0.5f, m_shownItem.HeaderColor * alpha, 0f, Vector2.Zero, m_fontScale, SpriteEffects.None, 0f);
            spriteBatch.End();
        }

        // Draws every reward's message at its offset, bright when earned, inside the caller's Begin/End.
        public void DrawInRewardScreen()
        {
            for (int i = 0; i < ms_rewardsArray.Length; i++)
            {
                BaseRewardItem item = ms_rewardsArray[i];
                if (item == null)
                {
                    continue;
                }
                Color color = item.IsDone() ? item.HeaderColor : Color.Gray;
                Point offset = item.HeaderGridCellOffset;
                m_screenManager.SpriteBatch.DrawString(m_screenManager.Font, item.Header, new Vector2(offset.X, offset.Y), color, 0f, Vector2.Zero, m_fontScale, SpriteEffects.None, 0f);
            }
        }

        // Runs the manager in the game loop, drawn after the screens.
        private sealed class MessageComponent : DrawableGameComponent
        {
            private readonly BaseRewardsManager m_manager;

            public MessageComponent(Game a_game, BaseRewardsManager a_manager)
                : base(a_game)
            {
                m_manager = a_manager;
                DrawOrder = 1000;
            }

            public override void Update(GameTime a_gameTime)
            {
                m_manager.Update(a_gameTime);
            }

            public override void Draw(GameTime a_gameTime)
            {
                m_manager.Draw(a_gameTime);
            }
        }
    }
}
