/*
 * Base for a menu bound to an object and a hero at a position. The manager writes Object, Hero and
 * Position before each input or draw call, and subclasses supply the input handling and the
 * drawing.
 */
using Base;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    public abstract class DynamicMenu
    {
        public IDescriptible Object;

        public HeroBase Hero;

        public Vector2 Position;

        private DynamicMenuManager m_menuManager;

        protected DynamicMenu(DynamicMenuManager a_menuManager)
        {
            m_menuManager = a_menuManager;
        }

        public DynamicMenuManager MenuManager
        {
            get { return m_menuManager; }
        }

        public abstract void HandleInput(PlayerIndex? a_controllingPlayer, InputState a_input);

        public abstract void Draw(GameTime a_gameTime, DisplayWindow a_displayWindow);
    }
}
