/*
 * A contact trigger that shows a teleport menu for a TeleportPortal target. Choosing the entry
 * moves the hero through the linked portal, or opens a portal via PortalTrigger at the home
 * portal. The first time the menu appears while HintEnabled is set, the hint is switched off and
 * the cave markers are shown.
 */
using PlatformBase;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformanceBase;

public sealed class TeleportTrigger : HeroContactTrigger
{
    private static MenuEntry teleportMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "传送", null, new MenuAction(TeleportTrigger.OnTeleportSelected), null);

    /// <summary>
    /// Shown at portals other than home; it runs the same action as teleportMenu.
    /// </summary>
    private static MenuEntry teleportHomeMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "传送回家", null, new MenuAction(TeleportTrigger.OnTeleportSelected), null, false);

    public TeleportTrigger(IDescriptible target, TreasureHero hero) : base(hero, new TeleportMenuContext { target = target, hero = hero }.ShowMenu)
    {
    }

    private static void OnTeleportSelected(PlayerIndex? playerIndex, IDescriptible descriptible, HeroBase hero)
    {
        TeleportPortal portal = (TeleportPortal)descriptible;
        if (!portal.IsHomePortal())
        {
            ((TreasureHero)hero).MoveIntoPortal(portal.GetLinkedPortal(), false, false);
            // After the hero moves, the portal reached by two link hops takes this portal's world
            // position as its local position.
            Point position = portal.WorldPosition;
            portal.GetLinkedPortal().GetLinkedPortal().LocalPosition = new Vector2((float)position.X, (float)position.Y);
        }
        else
        {
            PortalTrigger.OpenPortal(playerIndex, null, hero);
        }
    }

    private sealed class TeleportMenuContext
    {
        public IDescriptible target;

        public TreasureHero hero;

        public void ShowMenu()
        {
            TeleportPortal portal = (TeleportPortal)this.target;
            // The home portal gets the plain teleport entry, and every other portal gets the
            // return-home entry.
            MenuEntry menu = portal.IsHomePortal() ? TeleportTrigger.teleportMenu : TeleportTrigger.teleportHomeMenu;
            GameServices.GetDynamicMenuManager().AddMenu(menu, this.target, this.hero);
            // HintEnabled is static, so the marker reveal is shared across all portals until
            // something sets the flag again.
            if (TeleportPortal.HintEnabled)
            {
                TeleportPortal.HintEnabled = false;
                CaveBankManager.SetMarkers(MarkerState.Shown);
            }
        }
    }
}
