/*
 * A contact trigger that pops a menu when the hero touches the mine exit. The menu is an entry
 * with no label or action until HomeLevel is completed. After that, it is an escape entry that
 * opens the end-story screen.
 */
using PlatformBase;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformanceBase;

public sealed class MineExitTrigger : HeroContactTrigger
{
    /// <summary>
    /// An entry with no label and no action, shown while HomeLevel is not completed.
    /// </summary>
    private static MenuEntry lockedMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), null, null, null, null);

    private static MenuEntry exitMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "逃出矿井", null, new MenuAction(MineExitTrigger.OnEscapeSelected), null);

    /// <summary>
    /// The context object captures target and hero, so the base trigger can call ShowMenu later
    /// without arguments.
    /// </summary>
    public MineExitTrigger(IDescriptible target, TreasureHero hero) : base(hero, new MenuContext { target = target, hero = hero }.ShowMenu)
    {
    }

    /// <summary>
    /// Pushes an EndStoryScreen for the selecting player. The cast requires the hero passed by the
    /// menu to be a TreasureHero.
    /// </summary>
    private static void OnEscapeSelected(PlayerIndex? playerIndex, IDescriptible descriptible, HeroBase hero)
    {
        IMenuEntriesLayouter layouter = new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoCancelPopup2);
        GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(new EndStoryScreen(layouter, (TreasureHero)hero), playerIndex);
    }

    private sealed class MenuContext
    {
        public IDescriptible target;

        public TreasureHero hero;

        public void ShowMenu()
        {
            MenuEntry menu = (!HomeLevel.IsCompleted()) ? MineExitTrigger.lockedMenu : MineExitTrigger.exitMenu;
            GameServices.GetDynamicMenuManager().AddMenu(menu, this.target, this.hero);
        }
    }
}
