/*
 * Contact trigger for treasure pieces. A piece of kind zero is collected at once. Any other piece
 * shows a shared menu; once every home item is collected, that menu's entry opens the end story
 * screen. The constructor hands a small handler object's method to the base trigger, and the
 * target and hero are stored on that object.
 */
using Microsoft.Xna.Framework;
using BaseDataTypes;
using PlatformanceBase;
using PlatformBase;
using TreasureHunt;
using Base;

public sealed class HeroContactMenuTrigger : HeroContactTrigger
{
    /// <summary>
    /// Static entries are built when the class is first used, so GameServices must already be
    /// initialized by then; this entry has no label and no action.
    /// </summary>
    private static MenuEntry dynamicMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), null, null, null, null);
    private static MenuEntry dynamicMenu_Enter = new MenuEntry(GameServices.GetDynamicMenuManager(), "进入", null, new MenuAction(EnterDoor), null);

    public HeroContactMenuTrigger(IDescriptible target, TreasureHero hero, PieceKind kind, PieceVariant variant) : base(hero, new ContactMenuHandler { target = target, hero = hero }.Activate)
    {
    }

    private static void EnterDoor(PlayerIndex? player, IDescriptible entity, HeroBase a_heroBase)
    {
        Base.IMenuEntriesLayouter t_MenuEntryLayouter = null;

        t_MenuEntryLayouter = new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoCancelPopup2);
        
        GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(new EndStoryScreen(t_MenuEntryLayouter, (TreasureHero)a_heroBase), player);
    }

    private sealed class ContactMenuHandler
    {
        public IDescriptible target;
        public TreasureHero hero;

        public void Activate()
        {
            TreasurePiece t_piece = (TreasurePiece)target;
            if (t_piece.GetPieceKind() == 0)
            {
                TreasurePiece.CollectPiece(null, target, hero);
                return;
            }

            MenuEntry t_menu = !HomeLevel.AllItemsCollected() ? dynamicMenu : dynamicMenu_Enter;
            GameServices.GetDynamicMenuManager().AddMenu(t_menu, target, hero);
        }
    }
}
