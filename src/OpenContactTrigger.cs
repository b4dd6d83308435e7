/*
 * Contact trigger that offers a single open entry for a target. Choosing it opens the hero's
 * storage inventory screen, and during one tutorial step it first places a pistol in the safe if
 * the safe is empty.
 */
using Microsoft.Xna.Framework;
using BaseDataTypes;
using PlatformanceBase;
using PlatformBase;
using TreasureHunt;
using Base;

public sealed class OpenContactTrigger : HeroContactTrigger
{
    private static MenuEntry dynamicMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "打开", null, new MenuAction(OpenDoor), null);

    public OpenContactTrigger(IDescriptible target, TreasureHero hero) : base(hero, new OpenMenuHandler { target = target, hero = hero }.Show)
    {
    }

    private static void OpenDoor(PlayerIndex? player, IDescriptible entity, HeroBase a_heroBase)
    {
        // The cast throws if the menu entry is used with a hero that is not a TreasureHero.
        TreasureHero t_hero = ((TreasureHero)a_heroBase);
        // The weapon is added only in the pre-safe tutorial step and only while the safe holds
        // nothing, so reopening the safe never adds a second one.
        if (t_hero.HelpMode() == EHelpMode.Tuto_4_PreSafe)
        {
            HomeLevel t_bd30 = t_hero.CurrentLevel();
            SlotContainer t_bd30Cage = t_bd30.GetSafeContents();
            if (t_bd30Cage.GetAllocatedCount() == 0)
            {
                Firearm t_trace = new Firearm(
                    new PistolItem(new WeaponStats(1, 54), 
                        new WeaponStats(1, 54),
                        new WeaponStats(1, 54),
                        new WeaponStats(2, 100),
                        GameTuning.InitialSeed,
                        GameTuning.MaxStacks));
                t_bd30Cage.AddStateBlock(t_trace);
            }
        }

        GameAudio.Instance.PlaySoundEffect(62);

        GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(new InventoryScreen(player, t_hero, MenuKind.Storage), player);
    }

    private sealed class OpenMenuHandler
    {
        public IDescriptible target;
        public TreasureHero hero;

        /// <summary>
        /// Each contact only adds the shared static entry; the target and hero saved here are
        /// passed along as that entry's context.
        /// </summary>
        public void Show()
        {
            GameServices.GetDynamicMenuManager().AddMenu(dynamicMenu, target, hero);
        }
    }
}
