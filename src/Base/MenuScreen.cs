/*
 * Base for menu screens: keeps an ordered list of entries, moves a wrapping selection with
 * directional input, sends select to the chosen entry and cancel to OnCancel, and lays out then
 * draws all entries each frame. Subclasses add entries through MenuEntries and may override
 * OnSelectEntry or OnCancel.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Base
{
    public abstract class MenuScreen : GameScreen
    {
        private List<MenuEntryBase> m_menuEntries = new List<MenuEntryBase>();
        private IMenuEntriesLayouter m_layouter;
        protected int m_selectedEntry;

        protected MenuScreen(IMenuEntriesLayouter a_layouter)
        {
            m_layouter = a_layouter;
            // Both transitions last half a second unless a subclass changes them.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        protected IList<MenuEntryBase> MenuEntries
        {
            get { return m_menuEntries; }
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Navigation is skipped with no entries, which also keeps the selection from wrapping
            // to -1.
            if (m_menuEntries.Count > 0)
            {
                // Up and left act alike, as do down and right; pressing both directions in one
                // frame leaves the selection where it was.
                if (input.IsMenuUp(ControllingPlayer) || input.IsMenuLeft(ControllingPlayer))
                {
                    m_selectedEntry--;
                    if (m_selectedEntry < 0)
                    {
                        // Wraps from the first entry to the last; the downward branch wraps the
                        // other way.
                        m_selectedEntry = m_menuEntries.Count - 1;
                    }
                    PlayMenuSound(2);
                }
                if (input.IsMenuDown(ControllingPlayer) || input.IsMenuRight(ControllingPlayer))
                {
                    m_selectedEntry++;
                    if (m_selectedEntry >= m_menuEntries.Count)
                    {
                        m_selectedEntry = 0;
                    }
                    PlayMenuSound(2);
                }
            }

            // Select wins: cancel is checked only in frames where no select input arrived.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Select with no entries is swallowed without a sound.
                if (m_menuEntries.Count > 0)
                {
                    PlayMenuSound(4);
                    OnSelectEntry(m_selectedEntry, playerIndex);
                }
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        private static void PlayMenuSound(int a_index)
        {
            if (BaseAudio.Instance != null)
            {
                BaseAudio.Instance.PlaySoundEffect(a_index);
            }
        }

        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            m_menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// The signature fits EventHandler&lt;PlayerIndexEventArgs&gt;, so an entry's Selected
        /// event can be wired straight to cancelling.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Clamps the selection if entries were removed since the last frame; an empty list
            // leaves it at 0.
            if (m_selectedEntry >= m_menuEntries.Count)
            {
                m_selectedEntry = Math.Max(m_menuEntries.Count - 1, 0);
            }
            for (int i = 0; i < m_menuEntries.Count; i++)
            {
                // While IsActive is false every entry is updated as unselected, so its selection
                // fade runs down.
                bool isSelected = IsActive && (i == m_selectedEntry);
                m_menuEntries[i].Update(this, isSelected, gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Layout runs on every draw, so added or removed entries are positioned before they
            // are drawn.
            m_layouter.PlaceEntries(m_menuEntries);

            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            for (int i = 0; i < m_menuEntries.Count; i++)
            {
                bool isSelected = IsActive && (i == m_selectedEntry);
                m_menuEntries[i].Draw(this, isSelected, gameTime);
            }
            spriteBatch.End();
        }
    }
}
