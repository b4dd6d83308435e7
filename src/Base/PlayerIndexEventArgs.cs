/*
 * Event arguments that carry one PlayerIndex, set once in the constructor and exposed through a
 * read-only property.
 */
using System;
using Microsoft.Xna.Framework;

namespace Base
{
    public class PlayerIndexEventArgs : EventArgs
    {
        private PlayerIndex m_playerIndex;

        public PlayerIndexEventArgs(PlayerIndex a_playerIndex)
        {
            m_playerIndex = a_playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return m_playerIndex; }
        }
    }
}
