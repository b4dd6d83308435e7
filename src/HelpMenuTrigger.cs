/*
 * Passes the base trigger a callback bound to one target and hero. That callback adds a single
 * shared help entry to the dynamic menu. Choosing the entry casts the hero back to TreasureHero
 * and tries to show the start help screen.
 */
using PlatformBase;
using Microsoft.Xna.Framework;
using Base;

public sealed class HelpMenuTrigger : HeroContactTrigger
{
    private static MenuEntry helpMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "打开帮助", null, new MenuAction(OpenHelp), null);

    public HelpMenuTrigger(IDescriptible target, TreasureHero hero) : base(hero, new HelpMenuOpener { target = target, hero = hero }.ShowMenuIfActive)
    {
    }

    private static void OpenHelp(PlayerIndex? playerIndex, IDescriptible descriptible, HeroBase heroBase)
    {
        TreasureHero hero = (TreasureHero)heroBase;
        HelpScreen.TryShowStartHelp(GameServices.GetDynamicMenuManager().ScreenManager, playerIndex, hero);
    }

    private sealed class HelpMenuOpener
    {
        public IDescriptible target;
        public TreasureHero hero;

        public void ShowMenuIfActive()
        {
            // Only numeric help modes of 1 or less, or 9 or more, add the entry, so a mode of 5
            // adds nothing.
            if ((int)hero.HelpMode() <= 1 || (int)hero.HelpMode() >= 9)
            {
                GameServices.GetDynamicMenuManager().AddMenu(helpMenu, target, hero);
            }
        }
    }
}
