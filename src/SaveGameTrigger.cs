/*
 * Wires a hero-contact trigger to a save menu: the closure captures the item and hero, and on
 * contact it adds the shared save entry for them. SaveGame runs the post-shop help check, saves
 * the hero's current level and shows the returned save name in the save computer's help text.
 * EndStoryScreen calls SaveGame directly as well.
 */
using Base;
using Microsoft.Xna.Framework;
using PlatformBase;

public sealed class SaveGameTrigger : HeroContactTrigger
{
	private static MenuEntry saveMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "储存游戏", null, new PlatformBase.MenuAction(SaveGameTrigger.SaveGame), null);

	/// <summary>
	/// The closure keeps item and hero so AddSaveMenu can pass them to the menu manager when
	/// contact fires.
	/// </summary>
	public SaveGameTrigger(Base.IDescriptible item, TreasureHero hero) : base(hero, new SaveMenuClosure { item = item, hero = hero }.AddSaveMenu)
	{
	}

	public static void SaveGame(PlayerIndex? playerIndex, Base.IDescriptible item, HeroBase heroBase)
	{
		HelpScreen.TryShowPostShopHelp(GameServices.GetDynamicMenuManager().ScreenManager, playerIndex, (TreasureHero)heroBase);
		// The name returned by the save call is what the help text quotes to the player.
		string saveName = SaveStorage.SaveAndDeleteOldWorld(((TreasureHero)heroBase).CurrentLevel());
		SaveComputer.ActiveHelpText = "你已经储存\n\"" + saveName + "\"";
		GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.SimpleClick);
	}

	private sealed class SaveMenuClosure
	{
	    public SaveMenuClosure()
	    {
	    }

	    public void AddSaveMenu()
	    {
	        GameServices.GetDynamicMenuManager().AddMenu(SaveGameTrigger.saveMenu, this.item, this.hero);
	    }

	    public Base.IDescriptible item;

	    public TreasureHero hero;
	}
}
