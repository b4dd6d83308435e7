/*
 * Base for selectable menu items: holds a position set by a layouter, raises Selected when the
 * menu confirms it, and eases a 0-to-1 selection fade on each update for subclasses to use when
 * drawing.
 */
using System;
using Microsoft.Xna.Framework;

namespace Base
{
    public abstract class MenuEntryBase
    {
        private Vector2 m_position;
        private float m_selectionFade;

        public event EventHandler<PlayerIndexEventArgs> Selected;

        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        protected float SelectionFade
        {
            get { return m_selectionFade; }
        }

        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
            {
                Selected(this, new PlayerIndexEventArgs(playerIndex));
            }
        }

        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // The fade moves four units per second, so going fully in or out takes 0.25 s; at 60
            // frames per second each step is about 0.067.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;
            if (isSelected)
            {
                m_selectionFade = Math.Min(m_selectionFade + fadeSpeed, 1);
            }
            else
            {
                m_selectionFade = Math.Max(m_selectionFade - fadeSpeed, 0);
            }
        }

        public abstract void Draw(MenuScreen screen, bool isSelected, GameTime gameTime);
    }
}
