/*
 * Collects menu requests during one frame and shows them from the end of that frame. EnterFrame
 * clears the pending list, AddMenu queues requests, and EndFrame copies them into the active list
 * that HandleInput and Draw read. A menu must therefore be requested again every frame to stay
 * shown. Before each use, the request's target, hero and, for a Movable target, world position are
 * written into the menu instance.
 */
using System.Collections.Generic;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class DynamicMenuManager
    {
        /// <summary>
        /// Keeps the target and hero per request, since one DynamicMenu instance can be queued for
        /// several targets in the same frame.
        /// </summary>
        private struct MenuRequest
        {
            public DynamicMenu Menu;

            public IDescriptible Target;

            public HeroBase Hero;
        }

        private ScreenManager m_screenManager;

        private List<MenuRequest> m_pendingMenus = new List<MenuRequest>();

        private List<MenuRequest> m_activeMenus = new List<MenuRequest>();

        public DynamicMenuManager(GraphicsDevice a_graphicsDevice, ScreenManager a_screenManager, ContentManager a_contentManager)
        {
            m_screenManager = a_screenManager;
        }

        public ScreenManager ScreenManager
        {
            get { return m_screenManager; }
        }

        public SpriteBatch SpriteBatch
        {
            get { return m_screenManager.SpriteBatch; }
        }

        public void EnterFrame()
        {
            m_pendingMenus.Clear();
        }

        public void AddMenu(DynamicMenu a_menu, IDescriptible a_target, HeroBase a_hero)
        {
            MenuRequest request = new MenuRequest();
            request.Menu = a_menu;
            request.Target = a_target;
            request.Hero = a_hero;
            m_pendingMenus.Add(request);
        }

        public void EndFrame(GameTime a_gameTime)
        {
            // Replaces instead of merging, so a frame with no AddMenu call leaves no active menus
            // after EndFrame.
            m_activeMenus.Clear();
            m_activeMenus.AddRange(m_pendingMenus);
        }

        public void HandleInput(PlayerIndex? a_controllingPlayer, InputState a_input)
        {
            if (m_activeMenus.Count > 0)
            {
                // Only the first active request receives input; any others are only drawn.
                PrepareMenu(m_activeMenus[0]).HandleInput(a_controllingPlayer, a_input);
            }
        }

        public void Draw(GameTime a_gameTime, DisplayWindow a_displayWindow)
        {
            foreach (MenuRequest request in m_activeMenus)
            {
                PrepareMenu(request).Draw(a_gameTime, a_displayWindow);
            }
        }

        /// <summary>
        /// Writes into the menu object itself, so preparing the same menu for another request
        /// overwrites the previous target. Position keeps its old value when the target is not a
        /// Movable.
        /// </summary>
        private static DynamicMenu PrepareMenu(MenuRequest a_request)
        {
            DynamicMenu menu = a_request.Menu;
            menu.Object = a_request.Target;
            menu.Hero = a_request.Hero;
            Movable movable = a_request.Target as Movable;
            if (movable != null)
            {
                menu.Position = new Vector2((float)movable.WorldPosition.X, (float)movable.WorldPosition.Y);
            }
            return menu;
        }
    }
}
